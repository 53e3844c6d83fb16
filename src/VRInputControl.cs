using UnityEngine;

/// <summary>
/// Value holder that can revert itself after being read, giving one-shot inputs.
/// </summary>
public class VRInputControl<PassedType> {

    private PassedType sprintVal;

    public bool shouldRestoreAfterGet;
    public PassedType restoreableValue;

    public PassedType Value
    {
        get
        {
            // The old value is returned even when the stored one is reset to restoreableValue.
            PassedType returnValue = sprintVal;
            if (shouldRestoreAfterGet)
            {
                sprintVal = restoreableValue;
            }
            return returnValue;
        }
        set
        {
            sprintVal = value;
        }
    }
}
