/*
 * Declares two callback delegate types, one receiving a checksum string and one taking no
 * arguments.
 */
namespace Corgi
{
    public delegate void CorgiGetChecksumCallback(string checksum);
    public delegate void CorgiStaticDataCallback();
}
