namespace SellaLor.Constants
{
    /// <summary>
    /// Package compression, in the order of the L_CompType / L_DefaultCompType items.
    /// </summary>
    public enum EnumOpcCompressionOption
    {
        SuperFast,
        Fast,
        Maximum,
        Normal
    }
}
