/*
 * Defines one-byte codes for the kinds of data exchanged, with Unknown set to 0xFF outside the
 * used range, and a second enum that codes device kinds.
 */
namespace bigprogramme.Common
{
    public enum DataType
    {
        ChannelNumber = 0x01,
        DeviceType = 0x02,
        ATTStepValue = 0x03,
        MaxATTValue = 0x04,
        PHAStepValue = 0x05,
        FREQList = 0x06,
        PhaseBalance = 0x07,
        FREQSet = 0x08,
        ATTSet = 0x09,
        PHASet = 0x0A,
        IPRead = 0x0B,
        MACRead = 0x0C,
        NetmaskRead = 0x0D,
        GatewayRead = 0x0E,


        CaseRunner_List = 0x0F,
        CaseRunner_Info = 0x10,
        CaseRunner_Status = 0x11,
        Timeout = 0x12,

        Unknown = 0xFF,
    }

    /// <summary>
    /// This enum has no access modifier, so it is internal to the assembly, unlike DataType.
    /// </summary>
    enum DeviceType
    {
        ATT_Device = 0x00,
        PHA_Device = 0x01,
        PSA_Device = 0x02,
        TOG_Device = 0x03,
        SW_Device = 0x04,
    }
}
