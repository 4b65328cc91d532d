/*
 * Sixteen named grid view styles numbered 0 to 15. The values carry nothing beyond their names and
 * their order.
 */
namespace CodeGenAPI45
{
    public enum GridViewStyle
    {
        Slate = 0,
        Colorful = 1,
        Classic = 2,
        Simple = 3,
        Professional = 4,
        Autumn = 5,
        Oceanica = 6,
        BrownSugar = 7,
        SandAndSky = 8,
        RainyDay = 9,
        SnowPine = 10,
        LilacsInMist = 11,
        BlackAndBlue = 12,
        CloverField = 13,
        AppleOrchard = 14,
        Mocha = 15
    }
}
