/*
 * Contract for an object that references an animation definition and keeps color modifications,
 * which can be read all at once or by index and cleared per animation reference.
 */
using Game.Animations;
using TouhouCardEngine;

namespace Game
{
    public interface IAnimationRef
    {
        DefineReference animRef { get; set; }

        ColorModifyData[] getColorModifies();
        ColorModifyData getColorModify(int index);
        void clearColorModify(DefineReference animRef);
        void addColorModify(ColorModifyData modify);
    }
}
