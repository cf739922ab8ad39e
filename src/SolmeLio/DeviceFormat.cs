/*
 * Lists the three register value formats an exported parameter can carry.
 */
namespace SolmeLio
{
    public enum DeviceFormat
    {
        Bool = 0,
        Uint16 = 1,
        Float = 2
    }
}
