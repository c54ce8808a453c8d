namespace MeldaFen;

public enum ScreenWeather
{
    Snow,
    Rain,
    Sakura,
    Leaves,
    Fireflies,
    Starfall
}

/// <summary>How hard the wind is blowing right now.</summary>
public enum Wind
{
    /// <summary>
    /// None is the zero value, so an unset Wind means calm.
    /// </summary>
    None,
    GentleLeft,
    StrongLeft,
    GentleRight,
    StrongRight,

    /// <summary>Turning from one to another.</summary>
    Changing
}

/// <summary>Who is walking along.</summary>
public enum Visitor
{
    Santa,
    Snowmen,
    Elves,
    Yeti,
    Plough,
    Train
}
