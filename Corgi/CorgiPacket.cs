/*
 * Packet classes that hold a byte buffer and the socket it belongs to. Init stores the socket and
 * then calls the OnInit hook; PacketSend uses it to serialize its JSON, seeded with a type and a
 * timestamp field, as UTF-8 text ending in CRLF, while PacketReceive allocates a fixed 1024-byte
 * buffer.
 */
using System.Net.Sockets;
using System.Text;
using UnityEngine;

namespace Corgi
{
    public class CorgiPacket
    {
        protected byte[] m_buffer;

        protected Socket m_workingSocket;

        protected static UTF8Encoding ms_encoder = new UTF8Encoding();

        public byte[] Buffer { get { return m_buffer; } }

        public string PrintBuffer { get { return ms_encoder.GetString(m_buffer); } }

        public Socket WorkingSocket { get { return m_workingSocket; } }

        public CorgiPacket()
        {

        }

        public void Init(Socket i_socket)
        {
            m_workingSocket = i_socket;
            OnInit();
        }

        public virtual void OnInit()
        {

        }

    }
    public class CorgiPacketJson:CorgiPacket
    {
        protected JSONObject m_json = new JSONObject(JSONObject.Type.NULL);

        public JSONObject Json
        {
            get { return m_json; }
        }

        public CorgiPacketJson()
        {

        }
    }
    public class PacketSend:CorgiPacketJson
    {
        public PacketSend(string i_strProtocal):base()
        {
            m_json.AddField("type", i_strProtocal);
            m_json.AddField("timestamp", CorgiTime.GetUtcNowMillis());
        }

        public override void OnInit()
        {
            // Serialized at Init time, so fields added to Json after construction but before Init
            // are part of the bytes.
            m_buffer = ms_encoder.GetBytes(CorgiString.Format("{0}{1}", m_json.print(), "\r\n"));
        }
    }
    public class PacketReceive : CorgiPacket
    {
        public const int BUFFER_SIZE = 1024 * 1;

        public PacketReceive()
        {
            m_buffer = new byte[BUFFER_SIZE];
        }
    }
}
