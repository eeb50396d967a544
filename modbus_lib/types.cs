using System;

namespace modbus_lib
{
	// Modbus functions supported
	public enum MODBUS_FUNCTION
	{
		/// <summary>
		/// These values are the function codes sent on the wire (3 and 16 in the Modbus standard),
		/// so they must not be renumbered.
		/// </summary>
		RD_REG = 3,        // Read holding registers
		WR_REG = 16,       // Write multiple registers
	}

	// operation result
	public enum MODBUS_CONNECTION_RESULT
	{
		/// <summary>
		/// NACK is 0, so a default or uninitialised result reads as NACK. ACK and IDLE take 1 and 2
		/// implicitly, and inserting a member before them shifts those numbers.
		/// </summary>
		NACK = 0,
		ACK,
		IDLE
	}

	// frigo bus transaction IDs
	public enum FRIGOBUS_ID
	{
		NUM_HWMOD			= 10,	// INT32 read-only	HW version NOT USED
		NUM_FWREL			= 11,	// INT32 read-only	FW version NOT USED
		NUM_MBREL			= 12, // INT32 read-only	MODBUS Register Map Version NOT USED

		NUM_SYSTEMSTAT		= 0x100,	// Memorizza INT32 di stato sistema per applicazione Flex
		NUM_ALARM			= 0x101,	// Memorizza INT32 allarme attivo per applicazione Flex
		NUM_DIGOUTSTAT		= 0x102,	// Memorizza INT32 stato uscite digitali per applicazione Flex
		NUM_DIGINSTAT		= 0x103,	// Memorizza INT32 stato ingressi digitali per applicazione Flex
		/// <summary>
		/// The _DC suffix marks a temperature in tenths of a degree. For example, -185 means -18.5
		/// in the unit chosen by MISC_T02_CELSIUS_FAHRENEIT.
		/// </summary>
		NUM_S1TEMP_DC		= 0x104,	// Memorizza INT32 con temperatura sensore 1 per applicazione Flex
		NUM_S2TEMP_DC		= 0x105,	// Memorizza INT32 con temperatura sensore 2 per applicazione Flex
		NUM_S3TEMP_DC		= 0x106,	// Memorizza INT32 con temperatura sensore 3 per applicazione Flex
		NUM_TIMEDEFROST_S	= 0x107,	// Memorizza INT32 con prossimo sbrinamento in corso per applicazione Flex
		/// <summary>
		/// From here the IDs step by two. 0x109, 0x10B and 0x10D are unused, and giving one of them
		/// a new name changes the spacing this block keeps.
		/// </summary>
		NUM_S1CONDSVC_MIN	= 0x108,	// Memorizza INT32 con minuti di lavoro del compressore 1 
		NUM_S2GENSVC_MIN	= 0x10A,	// Memorizza INT32 con minuti di lavoro del compressore 2 
		NUM_S3SECSVC_MIN	= 0x10C,	// Memorizza INT32 con minuti di lavoro del compressore 3 
		NUM_ALARMSACTIVE	= 0x10E,	// Memorizza INT32 con conteggio massimo allarmi contemporaneamente attivi

		/// <summary>
		/// 0x200 to 0x22B is one unbroken run of 44 IDs: 30 C-parameters followed by 14 MISC
		/// values. Adding or removing an entry in the middle shifts nothing, because every value is
		/// explicit, but a duplicated number would alias two names.
		/// </summary>
		NUM_C01_TN_BT_2_DC            =  0x200,    // INT32 read-write   Temp. Negativa Bassa Temp. 2  [ *C / *F x10 ]
		NUM_C02_TN_BT_3_DC            =  0x201,    // INT32 read-write   Temp. Negativa Bassa Temp. 3  [ *C / *F x10 ]
		NUM_C03_TN_BT_1_DC            =  0x202,    // INT32 read-write   Temp. Negativa Bassa Temp. 1  [ *C / *F x10 ]
		NUM_C04_TN_BT_4_DC            =  0x203,    // INT32 read-write   Temp. Negativa Bassa Temp. 4  [ *C / *F x10 ]
		NUM_C05_COMPRESSORE_1_MIN      =  0x204,   // INT32 read-write   Run Time [min] 
		NUM_C06_COMPRESSORE_2_DC      =  0x205,    // INT32 read-write   Temp. S3 [ *C / *F x10 ]            
		NUM_C07_COMPRESSORE_3_ONOFF      =  0x206,   // INT32 read-write     COMPRESSORE 3 On/Off
		NUM_C08_TIMER_1_MIN          =  0x207,   // INT32 read-write   Timer 1   [ min ]
		NUM_C09_TIMER_2_MIN          =  0x208,   // INT32 read-write   Timer 2   [ min ]
		NUM_C10_TIMER_3_MIN          =  0x209,   // INT32 read-write   Timer 3   [ min ]
		NUM_C11_DEFROST_1_HRS         =  0x20A,   // INT32 read-write   Int Automatic Sbrinamento [ hour ]   
		NUM_C12_DEFROST_2_MIN        =  0x20B,   // INT32 read-write   Defrosting Time [ min ]       
		NUM_C13_DEFROST_3_DC        =  0x20C,     // INT32 read-write   Temp. Defrost Stop Limit Sonda 2 [ *C / *F x10 ]
		NUM_C14_DEFROST_4_MIN        =  0x20D,   // INT32 read-write   Defrost Max Time [ min ]
		NUM_C15_DEFROST_5_MIN         =  0x20E,   // INT32 read-write   Defrost Dripping Time [ min ]
		NUM_C16_DEFROST_6ONOFF        =  0x20F,   // INT32 read-write   Sbrinamento all’accesione ON/OFF

		NUM_C17_OFFSET_SONDE_1_DC     =  0x210,   // INT32 read-write   OFFSET Sonda 1            [ *C / *F x10 ] (-32000,+32000)
		NUM_C18_OFFSET_SONDE_2_DC     =  0x211,   // INT32 read-write   OFFSET Sonda 2           [ *C / *F x10 ] (-32000,+32000)
		NUM_C19_OFFSET_SONDE_3_DC     =  0x212,   // INT32 read-write   OFFSET Sonda 3            [ *C / *F x10 ] (-32000,+32000)

		NUM_C20_SET_ALLARMI_1_MIN     =  0x213,   // INT32 read-write   High Temp Alarm Delay         [ min ]    
		NUM_C21_SET_ALLARMI_2_MI      =  0x214,   // INT32 read-write   Low Temp Alarm Delay        [ min ] 
		NUM_C22_SET_ALLARMI_3_DC      =  0x215,   // INT32 read-write   Clean Exchanger Alarm [ *C / *F x10 ]  
		NUM_C23_SET_ALLARMI_4_DC      =  0x216,   // INT32 read-write   Clean Conf Exchanger Alarm [ *C / *F x10 ]  
		NUM_C24_SET_ALLARMI_5_DC      =  0x217,   // INT32 read-write   Low Battery Alarm [ *C / *F x10 ]  
		NUM_C25_SET_ALLARMI_6_MIN     =  0x218,   // INT32 read-write   OPEN Door Alarm [ min ]          
		NUM_C26_SET_VENTILATORE_1_DC  =  0x219,   // INT32 read-write   Temp. Min per ON Ventilatore Condensatore [ *C / *F x10 ]      
		NUM_C27_SET_VENTILATORE_2_DC  =  0x21A,   // INT32 read-write   Coeff ON/OFF Ventilatore Condensatore [ *C / *F x10 ]
		NUM_C28_MANUTENZIONI_1_HRS    =  0x21B,   // INT32 read-write   Messaggio di Manutenzione delay di attivazione in Ore (0 - 65535)
		NUM_C29_MANUTENZIONI_2_HRS    =  0x21C,   // INT32 read-write   Messaggio di Manutenzione delay di attivazione in Ore (0 - 65535)
		NUM_C30_MANUTENZIONI_3_HRS    =  0x21D,   // INT32 read-write   Messaggio di Manutenzione delay di attivazione in Ore (0 - 65535)

		MISC_T01_LINGUA		=	0x21E, // LINGUA INT32 -30000,30000
		MISC_T02_CELSIUS_FAHRENEIT	=	0x21F, // C/F INT32 -30000,30000
		MISC_T03_BATTERIA	=	0x220, // 0=NO,1=YES INT32 -30000,30000
		MISC_T04_GSM	=	0x221, // 0=NO,1=YES INT32 -30000,30000
		MISC_T05_ETHERNET	=	0x222, // 0=NO,1=YES INT32 -30000,30000
		MISC_T06_TIPO_FRIGO	=	0x223, // 1=Positiva 2= Negativa,3=Doppia INT32 -30000,30000
		MISC_T07_ESECUZIONE_SBRINAMENTO	=	0x224, // 0= Manual, 1=Automatic, 2= Temp. S2 INT32 -30000,30000
		MISC_T08_FINE_SBRINAMENTO	=	0x225, // 0=Timer, 1=Temp. Ev. INT32 -30000,30000
		MISC_T09_S2_PRESENTE	=	0x226, // 0=NO, 1=YES INT32 -30000,30000
		MISC_T10_LAVORO_DI_S2	=	0x227, // 0= Nothing, 1= With Compr. 2, 2=With Compr. 3, 3=Evaporatore, 4=Timer, 5=PT100 Parking,INT32 -30000,30000
		MISC_T11_S3_PRESENTE	=	0x228, // 0=NO, 1=YES INT32 -30000,30000
		MISC_T12_SICUREZZA	=	0x229, // 1=No, 2=Normal, 3=Forced INT32 -30000,30000
		MISC_T13_FUSIBILE	=	0x22A, // 1=No, 2=Normal, 3=Forced  INT32 -30000,30000
		MISC_T15_KG_GAS	=	0x22B, // INT32 -30000,30000

		/// <summary>
		/// This is an alias of MISC_T02_CELSIUS_FAHRENEIT, with the same numeric value.
		/// Enum.ToString and GetName may return either name, and a switch cannot have case labels
		/// for both.
		/// </summary>
		BOOL_FAHRENEIT			=		MISC_T02_CELSIUS_FAHRENEIT, // 0 => FALSE 1 => TRUE
		/// <summary>
		/// Each string takes 16 bytes, which is 8 of the 16-bit Modbus registers. That is why the
		/// string IDs are 0x308 apart: 0x300, 0x308, 0x310.
		/// </summary>
		STR_DEVICE_ID				=	0x300,	// ASCII char[16] read-write  IOT Unique name ( fino a 16 byte )
		STR_DEVICE_MODEL			=	0x308,	// ASCII char[16] read-only  device model
		STR_RAGIONE_SOCIALE			=	0x310,	// ASCII char[16] read-only  Numero modbus 0...247

		ALM_RECORD_BASE            = 0x500,

		ALL_MODBUS_ID               = 0xFFFF,      // 0xFFFF
	}

	/// <summary>
	/// The numbering matches BOOL_FAHRENEIT, where 0 means Celsius and 1 means Fahrenheit. A raw
	/// register value can therefore be cast straight to this enum, provided it is 0 or 1.
	/// </summary>
	public enum FRIGOBUS_TEMP_UNIT
	{
		UNIT_CELSIUS = 0,
		UNIT_FAHRENEIT
	}
}
