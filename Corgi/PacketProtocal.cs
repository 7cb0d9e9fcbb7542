namespace Corgi
{
    /// <summary>
    /// Message-kind values that go with PacketKey.PROTOCAL_KEY, the "type" key present in every
    /// protocol.
    /// </summary>
    public static class PacketProtocal
    {
        public const string JOIN_CHAT       = "join";
        public const string SEND_CHAT       = "chat"; // 입력한 채팅 내용을 전송
    }
}
