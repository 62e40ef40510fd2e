public class Power
{
    private float chargedPower;
    private const float maxChargedPower = 5;

    #region Constructor

    public Power()
    {
        ResetCharge();
    }

    #endregion

    #region Properties

    public bool HasOverCharged { get; private set; }

    public bool IsCharging { get; set; }

    /// <summary>
    /// The amount of charged power the player has.
    /// </summary>
    public float ChargedPower
    {
        get
        {
            return chargedPower;
        }
        set
        {
            // A value of 5 or more only flags overcharge and keeps the previous charge, so the
            // stored charge always stays below 5.
            if (value >= maxChargedPower)   HasOverCharged = true;
            else                            chargedPower = value;
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Resets the charge of the player's power.
    /// </summary>
    public void ResetCharge()
    {
        HasOverCharged = false;
        IsCharging = true;
        ChargedPower = 0;
    }

    #endregion
}
