/*
 * Contract for a skin with a numeric id and with animation references that are looked up, added
 * and removed by string key.
 */
namespace Game
{
    public interface ISkin
    {
        int skinId { get; set; }

        UI.SkinAnimationRef[] getAllAnimRefs();
        UI.SkinAnimationRef getAnimRef(string key);
        void addAnimRef(UI.SkinAnimationRef animRef);
        int removeAnimRef(string key);
    }
}
