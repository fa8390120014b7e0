namespace DebugMonitor
{
    /// <summary>
    /// Data type sent in the header by memoryWriteForm (cast to int): the element size of the
    /// memory access. Non = string (byte string), Char = 1, uShort = 2, Long = 4, Dlong = 8 bytes.
    /// </summary>
    public enum DataType
    {
        Non = 0,
        Char,
        uShort,
        Long,
        Dlong,
    }
}
