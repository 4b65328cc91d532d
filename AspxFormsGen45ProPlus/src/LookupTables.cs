/// <summary>
/// Holds two static string-to-int dictionaries shared by the whole program; neither is created
/// here, so each stays null until assigned.
/// </summary>
internal class LookupTables {
    internal static System.Collections.Generic.Dictionary<string, int> FirstIndex;
    internal static System.Collections.Generic.Dictionary<string, int> SecondIndex;
}
