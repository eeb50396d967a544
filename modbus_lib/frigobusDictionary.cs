/*
 * Holds the register map of the device as text rows and searches it in two ways: by a substring of
 * a row, giving the enum value of its hex address, or by the part of a row's name after its first
 * underscore, giving the whole row. Each row reads hex address, data type, access (R or RW),
 * length in bytes, then a name. The frigobus constructor builds one command per row from
 * getStrings, and cfgFile resolves each configuration line's SID through getStringFromId.
 */
using System;
using System.Linq;
using modbus_lib.Properties;

namespace modbus_lib
{
    //************DICTIONARYS**********************

    public class frigobusDictionary
    {
        /// <summary>
        /// Some names carry a space, as in "T14_TIPO GAS", so splitting a row on spaces cuts those
        /// names short. Trailing padding is removed with TrimEnd by the frigobus constructor;
        /// getStringFromId splits the padded row as it stands.
        /// </summary>
        private String[] dictionaryStrings = new String[]{
            "000A uns16 R 2 NUM_HWMOD          ",
            "000B uns16 R 2 NUM_FWREL          ",
            "000C uns16 R 2 NUM_MBREL          ",
            "0100 uns16 R 2 NUM_SYSTEMSTAT     ",
            "0101 uns16 R 2 NUM_ALARM          ",
            "0102 uns16 R 2 NUM_DIGOUTSTAT     ",
            "0103 uns16 R 2 NUM_DIGINSTAT      ",
            "0104 sig16 R 2 NUM_S1TEMP_DC      ",
            "0105 sig16 R 2 NUM_S2TEMP_DC      ",
            "0106 sig16 R 2 NUM_S3TEMP_DC      ",
            "0107 uns16 R 2 NUM_TIMEDEFROST_S  ", //sec
            "0108 uns32 R 4 NUM_S1CONDSVC_MIN  ", //min.
            "010A uns32 R 4 NUM_S2GENSVC_MIN   ", //min.
            "010C uns32 R 4 NUM_S3SECSVC_MIN   ", //min
            "010E uns16 R 2 NUM_ALARMSACTIVE   ",
            "0200 sig16 RW 2 NUM_C01_TN_BT_2_DC",
            "0201 sig16 RW 2 NUM_C02_TN_BT_3_DC",
            "0202 sig16 RW 2 NUM_C03_TN_BT_1_DC",
            "0203 sig16 RW 2 NUM_C04_TN_BT_4_DC",
            "0204 sig16 RW 2 NUM_C05_COMPRESSORE_1_MIN",
            "0205 sig16 RW 2 NUM_C06_COMPRESSORE_2_DC",
            "0206 sig16 RW 2 NUM_C07_COMPRESSORE_3_ONOFF",
            "0207 sig16 RW 2 NUM_C08_TIMER_1_MIN",
            "0208 sig16 RW 2 NUM_C09_TIMER_2_MIN",
            "0209 sig16 RW 2 NUM_C10_TIMER_3_MIN",
            "020A sig16 RW 2 NUM_C11_DEFROST_1_HRS",
            "020B sig16 RW 2 NUM_C12_DEFROST_2_MIN",
            "020C sig16 RW 2 NUM_C13_DEFROST_3_DC",
            "020D sig16 RW 2 NUM_C14_DEFROST_4_MIN",
            "020E sig16 RW 2 NUM_C15_DEFROST_5_MIN",
            "020F sig16 RW 2 NUM_C16_DEFROST_6ONOFF",
            "0210 sig16 RW 2 NUM_C17_OFFSET_SONDE_1_DC",
            "0211 sig16 RW 2 NUM_C18_OFFSET_SONDE_2_DC",
            "0212 sig16 RW 2 NUM_C19_OFFSET_SONDE_3_DC",
            "0213 sig16 RW 2 NUM_C20_SET_ALLARMI_1_MIN",
            "0214 sig16 RW 2 NUM_C21_SET_ALLARMI_2_MIN",
            "0215 sig16 RW 2 NUM_C22_SET_ALLARMI_3_DC",
            "0216 sig16 RW 2 NUM_C23_SET_ALLARMI_4_DC",
            "0217 sig16 RW 2 NUM_C24_SET_ALLARMI_5_DC",
            "0218 sig16 RW 2 NUM_C25_SET_ALLARMI_6_MIN",
            "0219 sig16 RW 2 NUM_C26_SET_VENTILATORE_1_DC",
            "021A sig16 RW 2 NUM_C27_SET_VENTILATORE_2_DC",
            "021B sig16 RW 2 NUM_C28_MANUTENZIONI_1_HRS",
            "021C sig16 RW 2 NUM_C29_MANUTENZIONI_2_HRS",            
            "021D sig16 RW 2 NUM_C30_MANUTENZIONI_3_HRS",
            "021E uns16 RW 2 MISC_T01_LINGUA                ",
            "021F uns16 RW 2 MISC_T02_CELSIUS_FAHRENEIT     ",
            "0220 uns16 RW 2 MISC_T03_BATTERIA              ",
            "0221 uns16 RW 2 MISC_T04_GSM                   ",
            "0222 uns16 RW 2 MISC_T05_ETHERNET              ",
            "0223 uns16 RW 2 MISC_T06_TIPO FRIGO            ",
            "0224 uns16 RW 2 MISC_T07_ESECUZIONE_SBRINAMENTO",
            "0225 uns16 RW 2 MISC_T08_FINE_SBRINAMENTO      ",
            "0226 uns16 RW 2 MISC_T09_S2_PRESENTE           ",
            "0227 uns16 RW 2 MISC_T10_LAVORO DI S2          ",
            "0228 uns16 RW 2 MISC_T11_S3_PRESENTE           ",
            "0229 uns16 RW 2 MISC_T12_SICUREZZA             ",
            "022A uns16 RW 2 MISC_T13_FUSIBILE              ",
            "022B uns16 RW 2 MISC_T15_KG_GAS                ",
            "0300 ch[16] RW 16 STR_SERIAL-NUMBER   ",
            "0308 ch[16] RW 16 STR_MODEL",
            "0310 ch[16] RW 16 STR_RAGIONE_SOCIALE",
            "0342 ch[8] RW 8 T14_TIPO GAS",
            "0500 alrm R 8 ALM_RECORD_BASE"
        };

        /// <summary>
        /// getStrings
        /// </summary>
        /// <returns>string</returns>
        public String[] getStrings()
        {
            // Returns the array itself, so callers share and can change these rows.
            return dictionaryStrings;
        }

        /// <summary>
        /// Returns ALL_MODBUS_ID when no row contains myId.
        /// </summary>
        public FRIGOBUS_ID getModbusIdFromId(String myId)
        {
            /*restituisce lo specifico modbusId passato come id da 4 cifre*/
            FRIGOBUS_ID ret = FRIGOBUS_ID.ALL_MODBUS_ID;
            // Has no break, so when several rows contain myId, the last one wins.
            for (byte i = 0; i < dictionaryStrings.Length;i++ )
            {
                String s = dictionaryStrings[i];
                // Matches anywhere in the row, not only the address, so a short id such as "01"
                // can also match type or name text.
                if(s.Contains(myId))
                {
                    String p = s.Split(' ')[0];
                    // The first token is hex, for example "0104" gives 0x0104 = 260, which is cast
                    // straight to the enum.
                    ushort e = ushort.Parse(p, System.Globalization.NumberStyles.HexNumber);
                    ret = (FRIGOBUS_ID)e;
                }
            }
            return ret;																																																	
        }

        	/*restituisce la stringa del dizionario corrispondente al SID passato*/
        public String getStringFromId(string mySID)
        {
            String ret = "";
            // The name part of a row uses '-' where a caller may type a space, so "SERIAL NUMBER"
            // becomes "SERIAL-NUMBER" and matches "STR_SERIAL-NUMBER".
            mySID = mySID.Replace(' ', '-');
            for (byte i = 0; i < dictionaryStrings.Length; i++)
            {
                String s = dictionaryStrings[i];
                // The fifth space-separated token is the name, or its first word when the name
                // contains a space.
                String id = s.Split(' ')[4];
                // Compares only the part after the first underscore: "NUM_S1TEMP_DC" yields
                // "S1TEMP", "MISC_T06_TIPO FRIGO" yields "T06", "T14_TIPO GAS" yields "TIPO".
                if(id.Split('_')[1]==mySID)
                {
                    // Has no break, so the last matching row is kept.
                    ret = s;
                }
            }
            // An empty string means no row matched; buildCfg checks for it before building an
            // entry.
            return ret;					
        }




    }
}
