using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace modbus_lib
{
    /// <summary>
    /// Classe per la gestione della lettura con risposta opportunamente tipata
    /// </summary>
    public class frigoReadData
    {
        private object myData;//risposta tipata
        private bool valid;
        /// <summary>
        /// data is what Response decoded, or the int 0 when the read failed.
        /// </summary>
        public frigoReadData(object data,bool isvalid)
        {
            myData = data;
            valid = isvalid;
        }
        /// <summary>
        /// getData
        /// </summary>
        /// <returns>Restituisce il dato con tipo dinamico</returns>
        public object getData() { return myData; }
        /// <summary>
        /// getValid
        /// </summary>
        /// <returns>Restituisce la validità della comunicazione</returns>
        public bool getValid() { return valid; }
    }
    
    /// <summary>
    /// Classe per la gestione di ciascun comando Frigobus
    /// </summary>
    public class frigoCommand
    {
        private ushort address;
        private ushort len;//questa lunghezza e' in Word ovvero 2 byte
        private String dataType;
        private bool rw;//true 1 lettura e scrittura , false solo lettura
        private FRIGOBUS_ID id;//enumerato del SID
        private int coefficient;//i campi con il suffisso "_DC" hanno bisogno del dieci come ooefficiente.
        public String getDataType() { return dataType; }
        public int getCoefficient() { return coefficient;}
        public bool getRW() { return rw; }
        public ushort getAddress() { return address; }
        /// <summary>
        /// Lunghezza del dato
        /// </summary>
        /// <returns>Restituisce la lunghezza secondo il costruttore</returns>
        public ushort getLen() { return len; }//lunghezza in word
        /// <summary>
        /// Lunghezza in byte del dato
        /// </summary>
        /// <returns>Restituisce la lunghezza in byte del parametro</returns>
        public ushort getLenByte() { return (ushort)(len*2); }
        public FRIGOBUS_ID getEnumID() { return (FRIGOBUS_ID)this.address; }

        /// <summary>
        /// Parses one dictionary entry. For example, "0108 uns32 R 4 ..." gives address 264, length
        /// 2 words and read-only. "ch[16]" with 16 bytes gives 8 words. An odd byte count is
        /// rounded down by the integer division.
        /// </summary>
        public frigoCommand(String entry)
        {
            String[] e = entry.Split(' ');
            len = (ushort)(ushort.Parse(e[3], System.Globalization.NumberStyles.Integer)/2);//notare la differenza tra len e len x2
            address = ushort.Parse(e[0], System.Globalization.NumberStyles.HexNumber);
            dataType = e[1];
            rw = e[2] == "RW";//ricavo l booleano del campo rw
            id = (FRIGOBUS_ID)(address);
            // The test looks at the raw entry, so an entry still carrying trailing padding gets
            // coefficient 1 even if its name ends in _DC.
            if (entry.EndsWith("DC")) { coefficient = 10; } // we have a dc --> decimi
            else { coefficient = 1; }//beware of the case......
        }

    }

    //classe per l'utilizzo del dizionario con cfgFile e frigobus
    /// <summary>
    /// Classe di supporto
    /// </summary>
    public class frigocfgDictionary
    {
        public String PARAMETER_IDENTIFIER = "PARAMETERS";
        public String CONFIGURATION_IDENTIFIER = "CONFIGURATION";
        public String GSM_IDENTIFIER = "GSM";
        public String ETHERNET_IDENTIFIER = "ETHERNET";
        public String PASSWORDS_IDENTIFIER = "PASSWORDS";
        public String TIME_IDENTIFIER = "TIME";
        public String DATE_IDENTIFIER = "DATE";
        public String ALARMS_IDENTIFIER = "ALARMS";
    }

    /// <summary>
    /// Rappresentazione di una singola configurazione del frigobus
    /// </summary>
    public class frigocfgEntry
    {
        private FRIGOBUS_ID id;//easy lookup stringID
        private String stringId;//string from dictionary
        private Object value;
        private byte[] content;//dato effettivo tradotto in byte array
        private frigoCommand cmd;//campo di validità
        /// <summary>
        /// isWritable
        /// </summary>
        /// <returns>true se il dato attuale e' scrivibile, false altrimenti</returns>
        public bool isWritable() { return cmd.getRW(); }//generic get validity (scrivibile)
        /// <summary>
        /// getID
        /// </summary>
        /// <returns>restituisce l'id FRIGOBUS</returns>
        public FRIGOBUS_ID getID() { return id; }
        public byte[] getContent() { return content; }
        public String getDataType() { return cmd.getDataType(); }
        /// <summary>
        /// Values are parsed with the it-IT culture, so the comma is the decimal separator. They
        /// are scaled by the coefficient and the casts truncate. For example, "4,5" on a _DC sig16
        /// field gives 45, sent as 00 2D. The Reverse puts BitConverter's little-endian bytes into
        /// the big-endian register order.
        /// </summary>
        private Object setValue(String sVal)//tipo di ritorno
        {
            Object ret;
            switch (cmd.getDataType())
            {
                case "uns16":
                    ret = Decimal.Parse(sVal, new System.Globalization.CultureInfo("it-IT"));
                    content = BitConverter.GetBytes((ushort)(cmd.getCoefficient() * (Decimal)ret)); //per ora sono tutti interi
                    Array.Reverse(content);
                    break;
                case "sig16":
                    ret = Decimal.Parse(sVal, new System.Globalization.CultureInfo("it-IT"));
                    content = BitConverter.GetBytes((Int16)(cmd.getCoefficient()*(Decimal)ret));
                    Array.Reverse(content);
                    break;
                case "uns32":
                    ret = Decimal.Parse(sVal, new System.Globalization.CultureInfo("it-IT"));
                    content = BitConverter.GetBytes((uint)(cmd.getCoefficient() * (Decimal)ret));
                    Array.Reverse(content);
                    break;
                // Strings become ASCII bytes of the string's own length. They are not padded to
                // the register size.
                case "ch[16]":
                    ret = sVal;
                    content = Encoding.ASCII.GetBytes(sVal);
                    break;
                case "ch[8]":
                    ret = sVal;
                    content = Encoding.ASCII.GetBytes(sVal);
                    break;
                default:
                    ret = Decimal.Parse(sVal, new System.Globalization.CultureInfo("it-IT"));

                    content = BitConverter.GetBytes((ushort)(cmd.getCoefficient() * (Decimal)ret)); //per ora sono tutti interi
                    Array.Reverse(content);
                    break;
            }
            return ret;
        }//devo parsare le stringhe in oggetti
        /// <summary>
        /// Costruttore dell'oggetto di supporto
        /// </summary>
        /// <param name="myStringDictionary">la stringa contenente le informazioni rigurdanti il parametro</param>
        /// <param name="myDataString">la stringa contenente il valore (in stringa, string format dovrà essere castata)</param>
        /// <param name="mySID">la stringa SID del parametro</param>
        public frigocfgEntry(String myStringDictionary,String myDataString, String mySID)
        {
            //dentro string entry ci sono RW e coefficiente DC, usero' questi costruttori
            this.cmd = new frigoCommand(myStringDictionary);//ricavo il frigocommand entry dalla dictionaryString entry
            this.id = cmd.getEnumID();//la stessa cosa del commando...
            this.stringId = mySID;//entry.SID
            // setValue reads cmd and fills content, so it must run after cmd is assigned.
            value = setValue(myDataString);//ricavo il valore con il cast corretto
        }
    }
    /// <summary>
    /// Il file di configurazione
    /// </summary>
    public class cfgFile
    {
        private List<frigocfgEntry> localConf;
        private System.IO.FileInfo configFile;
        frigocfgDictionary myIoCfg = new frigocfgDictionary();//dizionario sid da usare con il file di configurazione
        private Boolean confValid;
        public cfgFile(System.IO.FileInfo myConfigFile)
        {
            configFile = myConfigFile;
            localConf = new List<frigocfgEntry>();
        }

        /// <summary>
        /// A missing file leaves the list empty and isValid false.
        /// </summary>
        public void read()
        {
            if (configFile.Exists)
            {
                //leggere il file e costruire la localConf
                buildCfg(configFile);
            }
        }

        public Boolean isValid() { return confValid; }

        public List<frigocfgEntry> getConf() { return localConf; }

        /// <summary>
        /// Expects lines of the form "SID;value", and fields after the second are ignored. Lines
        /// with an unknown SID or a read-only register are skipped. confValid becomes true once any
        /// writable entry is added. An exception stops reading and sets it false, but entries
        /// already added stay in the list.
        /// </summary>
        private void buildCfg(System.IO.FileInfo cfgfile)
        {
            //leggo e faccio due robe
            frigobusDictionary dictionary = new frigobusDictionary();
            System.IO.StreamReader sr = cfgfile.OpenText();
            try
            {
                while (sr.Peek() > -1)
                {
                    //read lines
                    String str = sr.ReadLine();
                    if (!String.IsNullOrEmpty(str))
                    {
                        if (str.Split(';').Length > 1)
                        {
                            String SID = str.Split(';')[0];
                            String dataString = str.Split(';')[1];
                            String dictionaryString = dictionary.getStringFromId(SID);
                            //poi dico al buildcfg di devo creare un cfgentry da questi.
                            if (dictionaryString != "")
                            {
                                frigocfgEntry tmp = new frigocfgEntry(dictionaryString, dataString, SID);
                                if (tmp.isWritable()) { localConf.Add(tmp); confValid=true; }
                            }
                        }
                    }
                }
            }
            catch { confValid = false; }
            // Placed after the catch so the reader is closed on both the normal and the failing
            // path.
            sr.Close();
            
        }

    }
    /// <summary>
    /// La vera interfaccia con il frigobus
    /// </summary>
    public class frigobus
    {

        //BUILDING THE DICTIONARY OF COMMANDS
        Hashtable dict;//command dictionary
        private modbusClient modbusIO;//costruire il modbus con parametri

        public delegate void setWriteAmountHandler(int tot);
        public delegate void setWriteCountHandler(int tot);
        public delegate void setVerifiedAmountHandler(int tot);
        public delegate void setFinishedHandler();
  
        public event setWriteAmountHandler setWriteAmount;
        public event setWriteCountHandler setWriteCount;
        public event setVerifiedAmountHandler setVerifiedAmount;
        public event setFinishedHandler setFinished;

        /// <summary>
        /// File di classe
        /// </summary>
        /// <param name="ip">ip del frigobus</param>
        /// <param name="timeout">tempo di connessione</param>
        public frigobus(String ip, int timeout)
        {
            /*costruttore del frigobus*/

            //costruttore costruisce un dizionario SID:command
            dict = new Hashtable();
            //faccio la new onTheFly
            frigobusDictionary dictionary = new frigobusDictionary();
            foreach (String s in dictionary.getStrings())
            {
                // Trimmed so that the _DC suffix test in frigoCommand sees the real end of the
                // name.
                frigoCommand c = new frigoCommand(s.TrimEnd(' '));
                dict.Add(c.getEnumID(), c);//aggiungiamo le coppie alla ht
            }
            //istanziamo il modbusIO
            modbusIO = new modbusClient(ip, timeout);

        }

        public FRIGOBUS_CONNECTION_RESULT getConnectionResult()
        {
            return (FRIGOBUS_CONNECTION_RESULT)modbusIO.getConnectionResult();
        }

        public void disconnectFrigo()
        {
            modbusIO.disconnectClient();
        }


        /// <summary>
        /// Legge un parametro dal frigo
        /// </summary>
        /// <param name="id">id del dato da leggere</param>
        /// <param name="timeout">tempo massimo di lettura (SLAVE BUSY)</param>
        /// <returns>frigoReadData</returns>
        public frigoReadData ReadData(FRIGOBUS_ID id, Byte timeout = 0)
        {
            //top-level read function
            byte[] buffRead;
            frigoReadData ret;
            //dare in pasto al client modbus address e length
            frigoCommand cmd = (frigoCommand)dict[id];
            buffRead = modbusIO.ReadDataCommand(cmd.getAddress(), cmd.getLen());
            if (modbusIO.getValidRead() == true)//BUFFER IS GOOD TO GO!
            {
                Response r = new Response(buffRead, cmd.getDataType());
                ret = new frigoReadData(r.getAnswer(),true);
            }
            else
            {
                // On failure the data is the boxed int 0, so callers must check getValid before
                // using it.
                ret = new frigoReadData(0, false);
            }
            return ret;
        }

        /// <summary>
        /// Scrive data array
        /// </summary>
        /// <param name="id">id del dato da scrivere</param>
        /// <param name="data">Array di byte da scrivere</param>
        /// <returns>void</returns>
        public void WriteData(FRIGOBUS_ID id, byte[] data)
        {
            //top-level write function
            frigoCommand cmd = (frigoCommand)dict[id];
            //dare in pasto al client modbus address e length
            modbusIO.writeDataCommand(cmd.getAddress(), cmd.getLen(), data);
        }

        /// <summary>
        /// Scrivi la configurazione
        /// </summary>
        /// <param name="conf">File di configurazione</param>
        public void sendConf(cfgFile conf)
        {
            //write the cfg into frigobus and therefore into board.
            int result = 0;
            int verified = 0;

            //find the length of the configuration
            List<frigocfgEntry> entries = conf.getConf();
            setWriteAmount?.Invoke(entries.Count);

            foreach (frigocfgEntry m in entries)
            {
                FRIGOBUS_ID id = m.getID();
                byte[] writeBuf = m.getContent();
                String m_type = m.getDataType();
                //devo avere address e lunghezza
                WriteData(id, writeBuf);
                result++;
                setWriteCount?.Invoke(result);
                frigoReadData r = ReadData(id, 0);
                if (r.getValid())
                {
                    // These are the data bytes of the last write, decoded with the same type so
                    // that Equals compares like with like, e.g. a boxed short with a boxed short.
                    byte[] buff = modbusIO.getWriteBuf();
                    Response a = new Response(buff, m_type);
                    if (a.getAnswer().Equals(r.getData()))
                    {
                        verified++;
                        setVerifiedAmount?.Invoke(verified);
                    }
                }
            }
            setFinished?.Invoke();
            /*adesso sono veramente a posto*/
        }


        /// <summary>
        /// Cosa restituire ad un comando di lettura,ovvero risolvere la tipologia di situazione CH16,CH8,Byte,Num,Float
        /// </summary>
        private class Response
        {
            /// <summary>
            /// Restituisce una risposta generica
            /// </summary>
            /// <returns>Cast del dato nel tipo di provenienza</returns>
            public Object getAnswer()
            {
                // Reverse works on the stored array in place, so a second getAnswer call on the
                // same Response decodes reversed bytes.
                switch (responseType)
                {
                    case ("uns16"):
                        //currently implementing UINT16
                        Array.Reverse(answer);
                        genericAnswer = BitConverter.ToUInt16(answer, 0);
                        break;
                    case ("sig16"):
                        //currently implementing INT16
                        Array.Reverse(answer);
                        genericAnswer = BitConverter.ToInt16(answer, 0);
                        break;
                    case ("uns32"):
                        Array.Reverse(answer);
                        genericAnswer = BitConverter.ToUInt32(answer, 0);
                        break;
                    case ("ch[16]"):
                        // Decoded as UTF-8, with surrounding whitespace and trailing NUL padding
                        // removed.
                        genericAnswer = Encoding.UTF8.GetString(answer).Trim().TrimEnd('\0');
                        break;
                    case ("ch[8]"):
                        genericAnswer = Encoding.UTF8.GetString(answer).Trim().TrimEnd('\0');
                        break;
                    default:
                        Array.Reverse(answer); 
                        genericAnswer = BitConverter.ToUInt16(answer, 0);
                        break;
                }//SWITCH

                return genericAnswer;
            }

            private Object genericAnswer;//risposta tipata costruita in base alla risposta modbus
            private byte[] answer;
            private String responseType;

            public Response(Byte[] rawData, String cmdType)
            {
                this.responseType = cmdType;
                this.answer = rawData;//cominciamo a dimenticarci del resto del buffer
            }
        }
    }
}
