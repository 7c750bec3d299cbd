/*
 * Checks the small UI and scene helpers one at a time: the screen-capture ring, collision
 * messaging, pulsing and moving UI, camera-following and billboard elements, canvas reparenting,
 * letter spacing on glyph quads, particle sorting layers and timed self-destruction. Each test
 * builds its objects with Make, steps the loop with Run or EngineLoop.Advance, and then asserts on
 * component state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : SceneTest {

	[Fact]
	public void CaptureScreenTakesOneCaptureAfterTheNextRenderInARingOfTheLimit () {
		CaptureScreen capture = Make<CaptureScreen>(typeof(Camera));
		capture.gameObject.tag = "MainCamera";
		// Nothing is captured until a capture is scheduled; a scheduled capture then yields
		// exactly one texture.
		Run(0.1f);
		Assert.Empty(capture.capturedScreenList);
		capture.SheduleCapture();
		Run(0.1f);
		Assert.Single(capture.capturedScreenList);

		capture.SetCaptureLimit(2);
		List<Texture> seen = new List<Texture>(capture.capturedScreenList);
		for (int i = 0; i < 3; i++) {
			capture.SheduleCapture();
			EngineLoop.Advance(1 / 30f);
			// Find returns the one texture not yet in seen, or null if this frame added none.
			seen.Add(capture.capturedScreenList.Find(t => !seen.Contains(t)));
		}
		// The first capture was kept in slot 0, the next went to slot 1, then slots 0 and 1 again.
		Assert.Equal(new Texture[] { seen[2], seen[3] }, capture.capturedScreenList);
	}

	/// <summary>
	/// StoneHit is private and reached only by name, through the child rock's callMethodName.
	/// </summary>
	class Receiver : MonoBehaviour {
		public int hits;
		void StoneHit () { hits++; }
	}

	[Fact]
	public void ColliderSendMessageSendsUpOnTheFirstHitOnlyAndTurnsItsColliderOffOnEveryHit () {
		Receiver receiver = Make<Receiver>();
		ColliderSendMessage rock = Make<ColliderSendMessage>(typeof(BoxCollider));
		rock.transform.parent = receiver.transform;
		rock.callMethodName = "StoneHit";
		rock.deactivateOnHit = true;
		Collider collider = rock.GetComponent<Collider>();

		rock.gameObject.SendMessage("OnCollisionEnter", new Collision());
		Assert.Equal(1, receiver.hits);
		Assert.False(collider.enabled);
		collider.enabled = true;
		// A second hit after re-enabling does not call StoneHit again, but it still turns the
		// collider off.
		rock.gameObject.SendMessage("OnCollisionEnter", new Collision());
		Assert.Equal(1, receiver.hits);
		Assert.False(collider.enabled);
	}

	[Fact]
	public void UiObjectsPulseAlphaAndScaleAndMoveToTheirTarget () {
		AlphaPulseUIObject alpha = Make<AlphaPulseUIObject>(typeof(RectTransform), typeof(Image), typeof(CanvasGroup));
		ScalePulseUIObject scale = Make<ScalePulseUIObject>(typeof(RectTransform));
		scale.transform.localScale = Vector3.one * 3;
		scale.scaleMax = Vector3.one * 2;
		MoveUIObject move = Make<MoveUIObject>(typeof(RectTransform));
		// The move goes by relativePos over moveDuration from where it started: halfway (x 10) at
		// 0.5 s and x 15 at the end.
		move.transform.localPosition = new Vector3(5, 5, 0);
		move.relativePos = new Vector3(10, 0, 0);
		move.moveDuration = 1;

		Run(0.5f);
		// The Image colour and the CanvasGroup alpha move together: 0.6 at 0.5 s and 0.2 at 2 s.
		Assert.Equal(0.6f, alpha.GetComponent<Image>().color.a, 2);
		Assert.Equal(0.6f, alpha.GetComponent<CanvasGroup>().alpha, 2);
		Assert.Equal(1.5f, scale.transform.localScale.x, 1);
		Assert.Equal(10, move.transform.localPosition.x, 1);
		Run(1.5f);
		Assert.Equal(new Vector3(15, 5, 0), move.transform.localPosition);
		Assert.Equal(0.2f, alpha.GetComponent<Image>().color.a, 2);
		// Disabling the pulse puts the scale back to its starting 3.
		scale.enabled = false;
		Assert.Equal(Vector3.one * 3, scale.transform.localScale);
	}

	[Fact]
	public void UiElementsFollowFaceTheCameraAndMoveUnderTheirCanvas () {
		Camera camera = Make<Camera>();
		camera.gameObject.tag = "MainCamera";
		camera.transform.rotation = Quaternion.Euler(20, 90, 0);
		Transform target = new GameObject("target").transform;
		target.position = camera.transform.rotation * new Vector3(1, -1, 10);
		UIFollow follow = Make<UIFollow>(typeof(RectTransform));
		follow.objectToFollow = target;
		follow.canvasRectT = new GameObject("canvas", typeof(RectTransform)).GetComponent<RectTransform>();
		// The canvas is screen-sized, so the anchored position is the pixel offset from the screen
		// centre: one unit right is +x, and one unit down is -y.
		follow.canvasRectT.sizeDelta = new Vector2(Screen.width, Screen.height);

		CameraFacingBillboard billboard = Make<CameraFacingBillboard>();
		billboard.m_Camera = camera;

		Canvas canvas = Make<Canvas>(typeof(RectTransform));
		Transform panel = new GameObject("panel", typeof(RectTransform)).transform;
		panel.parent = canvas.transform;
		panel.localPosition = new Vector3(100, 0, 0);
		SetUIAnchor anchor = Make<SetUIAnchor>(typeof(RectTransform));
		anchor.transform.parent = panel;
		anchor.transform.localPosition = new Vector3(7, 8, 0);

		Run(1 / 30f);
		// 1 unit off centre at depth 10 is a tenth of half the screen height over tan(30 degrees).
		float pixels = 0.1f * Screen.height / 2 / 0.57735f;
		Assert.Equal(pixels, follow.GetComponent<RectTransform>().anchoredPosition.x, 1);
		Assert.Equal(-pixels, follow.GetComponent<RectTransform>().anchoredPosition.y, 1);
		// The billboard's forward points along the camera's back, and its up matches the camera's
		// up.
		Assert.Equal(camera.transform.rotation * Vector3.back, billboard.transform.rotation * Vector3.forward);
		Assert.Equal(camera.transform.rotation * Vector3.up, billboard.transform.rotation * Vector3.up);
		// The anchor moves from the panel to the canvas but keeps its local (7,8,0), not the world
		// position of x 107.
		Assert.Same(canvas.transform, anchor.transform.parent);
		Assert.Equal(new Vector3(7, 8, 0), anchor.transform.localPosition);
	}

	/// <summary>
	/// Six vertices per glyph, all at x equal to the glyph index, so each shift can be read
	/// straight from the positions.
	/// </summary>
	static List<UIVertex> Glyphs (int count) {
		List<UIVertex> verts = new List<UIVertex>();
		for (int i = 0; i < count * 6; i++) verts.Add(new UIVertex { position = new Vector3(i / 6, 0, 0) });
		return verts;
	}

	[Fact]
	public void LetterSpacingSpreadsGlyphsByAlignmentAndLine () {
		Touchable text = Make<Touchable>();
		text.text = "abc\nde";
		text.fontSize = 40;
		text.alignment = TextAnchor.MiddleCenter;
		LetterSpacing spacing = text.gameObject.AddComponent<LetterSpacing>();
		spacing.spacing = 10;

		VertexHelper vh = new VertexHelper();
		vh.AddUIVertexTriangleStream(Glyphs(6));
		spacing.ModifyMesh(vh);
		List<UIVertex> verts = new List<UIVertex>();
		vh.GetUIVertexStream(verts);
		// With spacing 10 at size 40, neighbouring glyphs move 4 further apart. Centred, "abc"
		// shifts -4, 0, +4 and "de" shifts -2, +2, while the newline glyph stays at 3.
		float[] expected = { 0 - 4, 1 + 0, 2 + 4, 3, 4 - 2, 5 + 2 };
		for (int v = 0; v < verts.Count; v++) Assert.Equal(expected[v / 6], verts[v].position.x, 3);

		text.alignment = TextAnchor.LowerRight;
		Mesh mesh = new Mesh();
		mesh.vertices = Glyphs(2).ConvertAll(v => v.position).ToArray();
		spacing.ModifyMesh(mesh);
		// With right alignment the line's later glyphs move less, so glyph 0 shifts -8 and glyph 1
		// shifts -4. The Mesh overload gives the same result.
		Assert.Equal(0 - 8, mesh.vertices[0].x, 3);
		Assert.Equal(1 - 4, mesh.vertices[11].x, 3);
	}

	[Fact]
	public void SortParticleLayerSetsTheRenderersSortingLayer () {
		SortParticleLayer ui = Make<SortParticleLayer>(typeof(ParticleSystem), typeof(MeshRenderer));
		SortParticleLayer particles = Make<SortParticleLayer>(typeof(ParticleSystem), typeof(MeshRenderer));
		particles.sortLayer = SortLayers.uiparticle;
		Run(1 / 30f);
		// After one frame, the default sortLayer gives "UI" and uiparticle gives "UIParticles".
		Assert.Equal("UI", ui.GetComponent<Renderer>().sortingLayerName);
		Assert.Equal("UIParticles", particles.GetComponent<Renderer>().sortingLayerName);
	}

	[Fact]
	public void SelfDestructDestroysItsObjectAfterTimeToLive () {
		SelfDestruct self = Make<SelfDestruct>();
		self.timeToLive = 1;
		// With timeToLive 1, the object is still there at 0.9 s and gone by 1.1 s.
		Run(0.9f);
		Assert.True(self.gameObject);
		Run(0.2f);
		Assert.False(self.gameObject);
	}
}
