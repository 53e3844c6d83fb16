/*
 * Holds one value of any type. When shouldRestoreAfterGet is set, each read returns the stored
 * value and then resets it to restoreableValue, so a set value is seen only once.
 */
using UnityEngine;

public class VRInputControl<PassedType> {

    private PassedType storedValue;

    public bool shouldRestoreAfterGet;
    public PassedType restoreableValue;

    public PassedType Value
    {
        get
        {
            PassedType returnValue = storedValue;
            if (shouldRestoreAfterGet)
            {
                storedValue = restoreableValue;
            }
            return returnValue;
        }
        set
        {
            storedValue = value;
        }
    }
}
