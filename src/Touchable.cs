/*
 * A Text subclass that adds no behaviour; Awake only calls the base.
 */
using UnityEngine;
using UnityEngine.UI;

public class Touchable : Text {

    protected override void Awake () {
        base.Awake ();
    }
}
