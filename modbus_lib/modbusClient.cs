using System;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace modbus_lib
{
    /// <summary>
    /// La classe della connessione fisica.
    /// </summary>
    public class modbusClient
    {
        /// <summary>
        /// These are the fixed Modbus TCP header values: transaction id 1, protocol id 0, and
        /// length 6 for a read request (unit, function, address and count). They are followed by
        /// port 502 and unit id 1.
        /// </summary>
        const ushort tID = 1;
        const ushort pID = 0;
        const ushort rLN = 6;
        const int portMDB = 502;
        const byte deviceID = 1;

        TcpClient mdbSocket;
        NetworkStream mdbStream;

        /// <summary>
        /// Setta l'IP del frigo da trovare
        /// </summary>
        /// <param name="ip">ip del frigo</param>
        public void setDeviceIp(String ip) { deviceIP = ip; }
        /// <summary>
        /// Restituisce il device IP del frigo
        /// </summary>
        /// <returns>IP del frigo</returns>
        public String getDeviceIp() { return deviceIP; }

        public void setConnectionResult(MODBUS_CONNECTION_RESULT res) { connectionResult = res; }
        /// <summary>
        /// Restituisce il risultato della connessione
        /// </summary>
        /// <returns>Risulatato della connessione (ACK/NACK/IDLE)</returns>
        public MODBUS_CONNECTION_RESULT getConnectionResult() { return connectionResult; }
        /// <summary>
        /// Restituisce il dato che è stato scritto
        /// </summary>
        /// <returns></returns>
        public byte[] getWriteBuf() { return writeBuf; }
        /// <summary>
        /// Restituisce il dato che è stato letto
        /// </summary>
        /// <returns></returns>
        public byte[] getReadBuf() { return readBuf; }

        private int ConnTimeout;
        private String deviceIP;
        private byte[] writeBuf;
        private byte[] readBuf;
        private MODBUS_CONNECTION_RESULT connectionResult;//stato di connessione
        private Boolean validread;
        public Boolean getValidRead() { return validread; }






        /// <summary>
        /// Crea un oggetto modbusClient
        /// </summary>
        /// <param name="ip">ip</param>
        /// <param name="timeout">tempo di timeout</param>
        public modbusClient(String ip, int timeout)
        {
            //costruttore 
            ConnTimeout = timeout;
            this.deviceIP = ip;
            // The connection is attempted in the constructor, and its result is kept for
            // getConnectionResult.
            this.connectionResult = this.connect();//prova a connetterti al frigo
        }

        /// <summary>
        /// Disconnette il modbusClient
        /// </summary>
        public void disconnectClient()
        {
            try
            {
                mdbStream.Close();
                mdbStream.Dispose();
                mdbSocket.Close();
            }
            catch { }
            
        }


        /*CONNESSIONE*/
        private MODBUS_CONNECTION_RESULT connect()
        {
            //tenta la connessione, crea il socket etc.
            bool connected = createSocket(this.deviceIP);
            if (connected)
            {
                return MODBUS_CONNECTION_RESULT.ACK;
            }
            else
            {
                return MODBUS_CONNECTION_RESULT.NACK;
            }
        }

        /// <summary>
        /// The connect wait is fixed at 2 seconds. ConnTimeout applies only to stream reads and
        /// writes, in milliseconds. Any failure, including a bad IP string, returns false.
        /// </summary>
        private bool createSocket(String ip)
        {
            bool connected = true;
            //crea un nuovo socket
            if (connected)
            {
                try//trying to connect
                {
                    IPAddress ipAdd = IPAddress.Parse(ip);
                    mdbSocket = new TcpClient();
                    IAsyncResult result = mdbSocket.BeginConnect(ipAdd, portMDB,null,null);
                    try
                    {
                        if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(2), false))
                        {
                            // Only the socket is closed, as in the catch below. That ends the pending
                            // connect, whose completion sets this wait handle: it is awaited so that
                            // finally does not close the handle first.
                            mdbSocket.Client.Close();
                            result.AsyncWaitHandle.WaitOne();
                            throw new TimeoutException();
                        }
                        else
                        {
                            // EndConnect rethrows a refused or failed connection, which the outer
                            // catch turns into false.
                            mdbSocket.EndConnect(result);
                        }
                    }
                    finally
                    {
                        result.AsyncWaitHandle.Close();
                    }
                    
                    mdbStream = mdbSocket.GetStream();                    
                    mdbStream.ReadTimeout = this.ConnTimeout;
                    mdbStream.WriteTimeout = ConnTimeout;
                }
                catch
                {
                    // Only the socket is released, not the TcpClient: a closed TcpClient throws on
                    // Connected, and the next read would then never reconnect.
                    mdbSocket?.Client?.Close();
                    connected = false;
                }
 
            }

            return connected;

        }//binding socket code
        /*LETTURA SCRITTURA*/
    

        /// <summary>
        /// Scrive dati sul frigo
        /// </summary>
        /// <param name="address">Indirzzo frigo</param>
        /// <param name="lengthW">Lunghezza scrittura</param>
        /// <param name="data">Dato da scrivere</param>
        public void writeDataCommand(ushort address,ushort lengthW,byte[] data)
        {
            // Cleared first so that a failed write is never reported as a valid transfer.
            validread = false;

            try
            {
                if (mdbSocket.Connected)
                {
                    // Discards stray bytes so that the response parse starts at a frame header.
                    flushStream();
                    
                    
                    //devo creare il buffer per la scrittura
                    byte[] writeBuffer = createWriteBufferCommand(address, lengthW, data);
                    //scrivo il buffer sul network stream
                    mdbStream.Write(writeBuffer, 0, writeBuffer.Length);//scrive i dati

                    readBuf = getCommandResponse();

                    
                    flushStream();

                    validread = true;
                }
                else //if not connected
                {
                    // When disconnected, this call fails and a new connection is attempted for the
                    // next call.
                    readBuf = null;
                    validread =false;
                    mdbSocket.Close();
                    // No stream yet when the first connection failed.
                    mdbStream?.Dispose();
                    createSocket(this.deviceIP);
                }

            }
            catch
            {
                readBuf = null;
                validread = false;
                // Null when the first connection failed before the socket (malformed IP) or the
                // stream was made.
                mdbSocket?.Close();
                mdbStream?.Dispose();
                createSocket(this.deviceIP);
            }

        }//SUPER PALLISSIMA FUNZIONE DI LETTURA/ SCRITTURA

        /// <summary>
        /// Lettura sul modbus
        /// </summary>
        /// <param name="address">Indirizzo dato</param>
        /// <param name="length">Lunghezza dato</param>
        /// <returns>ByteBuffer della risposta</returns>
        public byte[] ReadDataCommand(ushort address, ushort length)
        {
            //this should take out the read buffer bet init and deliver it back to the guy.
            try
            {
                if (mdbSocket.Connected)
                {

                    flushStream();

                    //devo creare il buffer per la lettura
                    byte[] readBuffer = createReadBufferCommand(address, length);
                    //scrivo il buffer sul network stream
                    mdbStream.Write(readBuffer, 0, readBuffer.Length);//scrive i dati

                    readBuf = getCommandResponse();

                    flushStream();
                    validread = true;//valid read.
                }
                else 
                {
                    readBuf = null;
                    validread = false;
                    mdbSocket.Close();
                    mdbStream?.Dispose();
                    createSocket(this.deviceIP);

                }

            }
            catch
            {
                readBuf = null;
                validread = false;
            }
            return readBuf;
        }//##################################################################################SUPER PALLISSIMA FUNZIONE DI LETTURA/ SCRITTURA



        /*FUNZIONI AUSILIARIE*/

        /// <summary>
        /// Elimina i dati in caso di straggler-dati nel socket
        /// </summary>
        private void flushStream()
        {
            try
            {
                while (mdbStream.DataAvailable)
                {
                    mdbStream.ReadByte();//assicurandosi che non ci siano dati disponibili
                }
            }
            catch { }
        }


        /// <summary>
        /// Builds a function 16 (write multiple registers) frame: a 6-byte header, then unit,
        /// function, address, register count, byte count and data. For example, lengthW 1 gives 2
        /// data bytes, a length field of 9 and a 15-byte frame. writeData longer than 2*lengthW
        /// makes BlockCopy throw.
        /// </summary>
        private byte[] createWriteBufferCommand(ushort address,ushort lengthW,byte[] writeData)
        {
            //function to create a valid write command.
            
            int dataLengthByte = 2*lengthW;//questo e' il numero di byte dati

            int myPdu = 7+dataLengthByte;//bisogna  di 7 + nbyte   pdu
            ushort u_myPdu = (ushort)myPdu;

            byte[] retCommand = new byte[6 + u_myPdu];

            byte[] dataAddress = BitConverter.GetBytes(address);
            byte[] dataLenghtW = BitConverter.GetBytes(lengthW);

            byte a_ByteCount =(Byte) dataLengthByte;

            byte[] TID = BitConverter.GetBytes(tID);
            byte[] PID = BitConverter.GetBytes(pID);
            byte[] len = BitConverter.GetBytes(u_myPdu);

            Array.Reverse(TID);
            Array.Reverse(PID);
            Array.Reverse(len);
            Array.Reverse(dataAddress);
            Array.Reverse(dataLenghtW);

            Buffer.BlockCopy(TID, 0, retCommand, 0, 2);
            Buffer.BlockCopy(PID, 0, retCommand, 2, 2);
            Buffer.BlockCopy(len, 0, retCommand, 4, 2);
            Buffer.SetByte(retCommand, 6, deviceID);
            Buffer.SetByte(retCommand, 7, (byte)MODBUS_FUNCTION.WR_REG);
            Buffer.BlockCopy(dataAddress, 0, retCommand, 8,2);
            Buffer.BlockCopy(dataLenghtW, 0, retCommand, 10, 2);
            Buffer.SetByte(retCommand, 12, a_ByteCount);
            Buffer.BlockCopy(writeData, 0, retCommand, 13, writeData.Length);

            // Kept so that sendConf can compare it with the value read back.
            writeBuf = writeData;

            return retCommand;
    
        }


        /// <summary>
        /// Builds a function 3 (read holding registers) request, which is always 12 bytes. For
        /// example, address 0x0104 and length 1 give 00 01 00 00 00 06 01 03 01 04 00 01.
        /// </summary>
        private byte[] createReadBufferCommand(ushort address,ushort length)
        {
            
            byte[] readBufferCommand = new byte[12];

            //inizializzo array di lunghezza 6 byte
            byte[] mdxPacket =  new byte[6];

            //nasty
            byte[] tIDC = BitConverter.GetBytes(tID);
            byte[] pIDC = BitConverter.GetBytes(pID);
            byte[] rLNC = BitConverter.GetBytes(rLN);

            Array.Reverse(tIDC);
            Array.Reverse(pIDC);
            Array.Reverse(rLNC);

            byte[] dAddress = BitConverter.GetBytes(address);
            byte[] dLength = BitConverter.GetBytes(length);
            Array.Reverse(dAddress);
            Array.Reverse(dLength);
            //---------------------------------nasty


            //salvo nel readBufferCommand i primi tre elementi
            Buffer.BlockCopy(tIDC, 0, readBufferCommand, 0, 2);
            Buffer.BlockCopy(pIDC, 0, readBufferCommand, 2, 2);
            Buffer.BlockCopy(rLNC, 0, readBufferCommand, 4, 2);//da qui in poi devo salvare dei dati interessanti.

            //converto i dati nella parte utile del packet
            Buffer.SetByte(mdxPacket, 0, deviceID);//indirizzo slave
            Buffer.SetByte(mdxPacket, 1, (byte)MODBUS_FUNCTION.RD_REG);//funzione modbus

            //utilizzo le altre entries
            Buffer.BlockCopy(dAddress, 0, mdxPacket, 2, dAddress.Length);
            Buffer.BlockCopy(dLength, 0, mdxPacket, 2+dAddress.Length , dLength.Length);

            //copio il pdu all'interno del packet
            Buffer.BlockCopy(mdxPacket, 0, readBufferCommand, 6, mdxPacket.Length);

            return readBufferCommand;

        }//funzione per costruire il modbus command da mandare via

        /// <summary>
        /// Skips the 6-byte header and the unit byte, reads the function byte, then one count byte
        /// and that many data bytes. A write (function 16) answer has no count byte: its 4 bytes of
        /// address and register count are returned. Read timeouts and a closed connection surface
        /// as exceptions to the caller. Each part is read whole, even when the answer arrives in
        /// pieces.
        /// </summary>
        private Byte[] getCommandResponse()
        {

            byte[] transID = new byte[2];//2 byte
            byte[] protoID = new byte[2];//2byte
            byte[] rLength = new byte[2];

            byte length = 0;

            readAll(transID);//leggo i primi due byte,poi lo sputo dove di dovere
            readAll(protoID);
            readAll(rLength);//la prossima parte è il resto della lunghezza della risposta,qui per ora ci schifiamo
            mdbStream.ReadByte();//device id
            int function = mdbStream.ReadByte();//read function
            int got = function == (int)MODBUS_FUNCTION.WR_REG ? 4 : mdbStream.ReadByte();//obtain length re
            // -1 is the end of the stream: the device has closed the connection.
            if (got < 0) throw new IOException("connection closed by the device");
            length = (Byte)got;

            byte[] data = new byte[length];

            readAll(data);//prova a ricevere
            return data;//restituiscilo al mittente

        }//prende il responso di una richiesta di lettura dopo una write

        /// <summary>
        /// Legge esattamente buf.Length byte: Read returns what has arrived so far, which can be less.
        /// </summary>
        private void readAll(byte[] buf)
        {
            for (int got = 0, n; got < buf.Length; got += n)
                if ((n = mdbStream.Read(buf, got, buf.Length - got)) <= 0)
                    throw new IOException("connection closed by the device");
        }



    }
}
