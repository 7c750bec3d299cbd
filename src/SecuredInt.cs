using UnityEngine;

/// <summary>
/// Stores value XOR salt and XORs again on read; e.g. 5 with salt 1000 is stored as 1005.
/// </summary>
[System.Serializable]
public struct SecuredInt {
    //Lock object for the shared random generator
    static object syncObj = new object();

    /*Random is not thread safe, using a static instance here since
       using  local variable would offset the performance*/
    static System.Random random = new System.Random();
    [SerializeField]
    private int myValue;

    [SerializeField]
    private int salt;

    private SecuredInt(int value) {
        // Constructor salts fall in 1000..3999 because Next(3000) excludes 3000; ++ and -- draw a
        // full-range salt instead.
        salt = GenerateRandomNumber();
        myValue = (value ^ salt);

    }

    private static int GenerateRandomNumber() {
        lock (syncObj) {       // synchronize
            return random.Next(3000) + 1000;
        }

    }

    private int Value {
        get { return (myValue ^ salt); }

        set {
            salt = Random.Range(int.MinValue, int.MaxValue);
            myValue = (value ^ salt);
        }
    }

    public static implicit operator SecuredInt(int value) {
        return new SecuredInt(value);
    }

    public static implicit operator int(SecuredInt value) {
        return (value.Value);
    }

    /*******************************************************************************
     ++,-- and side effects
     *******************************************************************************/

    public static SecuredInt operator ++(SecuredInt input) {
        // Works on a copy, so only the returned struct holds the new value.
        input.Value = input.Value + 1;
        return input;
    }

    public static SecuredInt operator --(SecuredInt input) {
        input.Value = input.Value - 1;
        return input;
    }
}
