namespace TouhouCardEngine.CostFunctions
{
    /// <summary>
    /// The namespace of the engine's cost functions, which the card pop-up names and whose members nobody calls yet.
    /// </summary>
    static class CostFunctionsPlaceholder
    {
    }
}
