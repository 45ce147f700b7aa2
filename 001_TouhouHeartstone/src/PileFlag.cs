/*
 * Bit flags naming card zones and sides, which combine with bitwise or.
 */
namespace TouhouHeartstone
{
    [System.FlagsAttribute]
    public enum PileFlag
    {
        none = 0x0,
        master = 0x1,
        init = 0x2,
        hand = 0x4,
        skill = 0x8,
        deck = 0x10,
        field = 0x20,
        grave = 0x40,
        warp = 0x80,
        item = 0x100,
        head = 0x200,
        all = master | init | hand | skill | deck | field | grave | warp | item | head,
        character = master | field,
        /// <summary>
        /// self and oppo lie outside all, so hand | self is 0x404 and both is 0xC00.
        /// </summary>
        self = 0x400,
        oppo = 0x800,
        both = self | oppo,
    }
}
