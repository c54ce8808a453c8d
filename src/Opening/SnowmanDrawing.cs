/*
 * Declares the kinds of decoration and the motion styles a decoration can use. Both are plain
 * enums numbered from zero.
 */
namespace MeldaFen;

enum Decoration
{
    Lights,
    Candle,
    RedBauble,
    GoldBauble,
    Star,
    Wreath,
    Stocking,
    CandyCane,
    Gift,
    Bells,
    Gingerbread,
    Holly,
    SantaHat,
    SnowGlobe,
    Cocoa,
    Boat,
    Campfire,
    Reindeer,
    GreenGift,
    Penguin
}

enum DecorationMotion
{
    Blink,
    Flicker,
    Glow,
    Steam,
    Blaze,
    Spark
}
