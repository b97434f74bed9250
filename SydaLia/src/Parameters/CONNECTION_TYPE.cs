/*
 * Lists the transport kinds a connection can use, numbered in declaration order.
 */
namespace SydaLia.Parameters
{
    public enum CONNECTION_TYPE
    {
        UDP,
        TCP,
        USB,
        SERIAL
    }
}
