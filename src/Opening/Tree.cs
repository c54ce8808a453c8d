/*
 * Declares the enums for snowman hats, arms, faces and outfits, along with tree toppers and trims,
 * gift looks, saved places, summons replies, languages and features. Only TreeTopper and TreeTrim
 * carry JSON converter attributes.
 */
using System.Text.Json.Serialization;

namespace MeldaFen;

enum GiftLook
{
    Gift,
    Letter,
    Item
}

public enum SnowmanHat
{
    TopHat,
    Bobble,
    Crown,
    Cowboy,
    Party,
    Earmuffs,
    Viking,
    Santa,
    Elf,
    Antlers,
    Headphones,
    Pirate
}

public enum SnowmanArms
{
    Sticks,
    Waving,
    Mittens,
    Broom,
    CandyCane,
    Cocoa,
    Gift,
    Flowers,
    Snowball,
    Lantern,
    Balloon,
    Wand
}

public enum SnowmanFace
{
    Classic,
    Happy,
    Wink,
    Cool,
    Surprised,
    Sleepy,
    Grumpy,
    Love,
    Tongue,
    StarEyes,
    Blush,
    Mustache
}

public enum SnowmanOutfit
{
    Scarf,
    StripedScarf,
    BowTie,
    Tie,
    Sweater,
    Puffer,
    Tuxedo,
    GoldChain,
    Cape,
    Lights,
    Overalls,
    Bandana
}

/// <summary>
/// This attribute makes System.Text.Json read and write TreeTopper by member name instead of by
/// number. Renaming a member changes its saved text, while reordering members does not.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter<TreeTopper>))]
enum TreeTopper
{
    Star,
    Snowflake,
    Bow,
    Bell,
    Heart,
    Spire,
    Angel,
    Moon,
    SantaHat,
    Bird
}

/// <summary>
/// The string converter works here just as it does for TreeTopper, so the same rename rule holds.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter<TreeTrim>))]
enum TreeTrim
{
    Baubles,
    Lights,
    Tinsel,
    Candy,
    Bells,
    Gingerbread,
    Bows,
    Stars,
    Snowflakes,
    Icicles,
    Pinecones,
    Hearts
}

enum SavedPlace
{
    Ground,
    Dock,
    Window
}

enum Summons
{
    Coming,
    Busy,
    NoSnow
}

public enum Language
{
    En,
    Ja,
    Es,
    De,
    Fr,
    Ko,
    Ru,
    Pt,
    It,
    Tr,
    Nl,
    Pl
}

enum Feature
{
    DressUp,
    Train,
    Yeti,
    Santa,
}
