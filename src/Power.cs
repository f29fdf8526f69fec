/*
 * Tracks a charge level below a fixed maximum, with one flag for charging and one that is raised
 * when a value at or above the maximum is assigned.
 */
using UnityEngine;

public class Power {

    public Power()
    { 
        ResetCharge();
    }

    bool hasOverCharged = false;
    public bool HasOverCharged
    {
        get
        {
            return hasOverCharged;
        }
        private set
        {
            hasOverCharged = value;
        }
    }
    
    bool isCharging = false;
    public bool IsCharging
    {
        get
        {
            return isCharging;
        }
        set
        {
            isCharging = value;
        }
    }

    float chargedPower = 0;
    public const float maxChargedPower = 5.0f;
    public float ChargedPower
    {
        get 
        {
            return chargedPower;
        }
        set
        {
            // Values at or above the maximum are never stored: the charge keeps its previous value
            // and only the flag is raised, so setting 5.2 after 4.9 leaves 4.9.
            if (value >= maxChargedPower)
            {
                HasOverCharged = true;
            }
            else
            {
                chargedPower = value;
            }
        }
    }

    public void ResetCharge()
    {
        // The flag's setter is private, so this reset is the only way to clear it.
        HasOverCharged = false;
        IsCharging = false;
        ChargedPower = 0;
    }
}
