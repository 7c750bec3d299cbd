/*
 * Keeps a float XOR-masked with a salt, stored as four bytes, and unmasks it on read. BIFUnion
 * lays an int, the float and four bytes over the same memory, so the float's bits can be masked as
 * an int and split into bytes. ++ and -- read the value, adjust it by one and store it under a new
 * random salt.
 */
using UnityEngine;
using System.Runtime.InteropServices;

[System.Serializable]
public struct SecuredFloat {
    [StructLayout(LayoutKind.Explicit)]
    private struct BIFUnion {
        [FieldOffset(0)]
        public int i;
        [FieldOffset(0)]
        public float f;
        [FieldOffset(0)]
        public byte b1;
        [FieldOffset(1)]
        public byte b2;
        [FieldOffset(2)]
        public byte b3;
        [FieldOffset(3)]
        public byte b4;
    }


    [SerializeField]
    private byte[] myValue;

    [SerializeField]
    private int salt;

    private SecuredFloat(float value) {
        // Values made through the implicit conversion all get this fixed salt; only the Value
        // setter, used by ++ and --, draws a random one.
        salt = 555555; 
        BIFUnion BIF1;
        BIF1 = new BIFUnion();
        BIF1.f = value;
        BIF1.i = BIF1.i ^ salt;
        myValue = new byte[] { BIF1.b1,BIF1.b2,BIF1.b3,BIF1.b4 };
    }

    private float Value {
        get {
            // Never assigned (default or freshly deserialized): no bytes, so the value is 0.
            if (myValue == null || myValue.Length < 4) {
                return 0f;
            }
            BIFUnion BIF1;
            BIF1 = new BIFUnion();
            BIF1.b1 = myValue[0];
            BIF1.b2 = myValue[1];
            BIF1.b3 = myValue[2];
            BIF1.b4 = myValue[3];
            // XOR with the same salt undoes the mask, since (v ^ s) ^ s = v.
            BIF1.i = BIF1.i ^ salt;
            return BIF1.f;
        }
        set {
            // The salt must change before Encrypt runs, because Encrypt masks with whatever the
            // salt field holds.
            salt = Random.Range(int.MinValue, int.MaxValue);
            myValue = Encrypt(value);
        }
    }

    private byte[] Encrypt(float value) {
        BIFUnion BIF1;
        BIF1 = new BIFUnion();
        BIF1.f = value;
        BIF1.i = BIF1.i ^ salt;

        return new byte[] { BIF1.b1,BIF1.b2,BIF1.b3,BIF1.b4 };
    }

    public static implicit operator SecuredFloat(float value) {
        return new SecuredFloat(value);
    }

    public static implicit operator float(SecuredFloat value) {
        return (value.Value);
    }

    /*******************************************************************************
     ++,-- and side effects
     *******************************************************************************/

    public static SecuredFloat operator ++(SecuredFloat input) {
        // input is a copy of the struct; the ++ expression stores the changed copy back.
        input.Value = input.Value + 1f;
        return input;
    }

    public static SecuredFloat operator --(SecuredFloat input) {
        input.Value = input.Value - 1f;
        return input;
    }
}
