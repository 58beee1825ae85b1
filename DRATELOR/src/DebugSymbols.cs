namespace DebugSymbols
{
    /// <summary>
    /// Base of a debugger's symbol manager.
    /// </summary>
    public class SymbolManager
    {
    }

    /// <summary>
    /// Symbols of the PICC debugger.
    /// </summary>
    public class SymbolManagerPicc : SymbolManager
    {
    }

    /// <summary>
    /// Symbols of the assembler debugger.
    /// </summary>
    public class SymbolManagerAsm : SymbolManager
    {
    }

    /// <summary>
    /// Symbols of the Sonix C debugger.
    /// </summary>
    public class SymbolManagerSn8c : SymbolManager
    {
    }
}
