// <summary>
// Defines an enumeration for all available skin types in the app.
// </summary>
// <project>Project Quantum</project>
public enum SkinType
{
    /// <summary>
    /// Members take implicit values 0, 1, 2; reordering changes stored or serialized numbers.
    /// </summary>
    Base,
    Rare,
    Legendary
};
