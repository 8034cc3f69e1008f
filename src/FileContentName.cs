namespace BarcodeDuplicator
{
    /// <summary>
    /// The names of FileContent's fields, in GetValue's order.
    /// </summary>
    internal enum FileContentName
    {
        PatID,
        Surname,
        Firstname,
        Birthday
    }
}
