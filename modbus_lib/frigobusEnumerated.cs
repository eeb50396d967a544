/*
 * Defines the connection result, alarm state and alarm kind codes used with the device.
 */
namespace modbus_lib
{
    /// <summary>
    /// getConnectionResult casts the client's result to this enum by numeric value, so members map
    /// by position.
    /// </summary>
    public enum FRIGOBUS_CONNECTION_RESULT
    {
        NACK,
        ACK,
        IDLE
    }

    

    public enum FRIGOBUS_ALM_STATUS
    {
        NO_ALARM = 0,
        ALARM_ACTIVE,
        ALARM_TAMPER
    }

    public enum FRIGOBUS_AA_TYPE
    {
        AA_OK_NO_ALM = 0,
        AA_AL00_NO_PWR,
        AA_AL01_S1_FAIL,
        AA_AL02_S2_FAIL,
        AA_AL03_UNFREEZE,
        AA_AL04_FREEZE,
        AA_AL05_HI_TEMP,
        AA_AL06_S3_FAIL,
        AA_Door_DOOR_OPN,
        AA_AL70_BATT,
        AA_AL71_BATT_PWR,
        AA_ErPar_COHERENCE,
        AA_DefPar_MEM_PAR,
        AA_Full_MEM_FULL,
        AA_Clock_CLOCK_FAIL,
        AA_ALL_ALARM
    }
}
