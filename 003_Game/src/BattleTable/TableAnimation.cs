/*
 * One animation the battle table plays for something that happened in the game. The table runs
 * its update frame by frame; an animation may keep others of its group waiting, and may name
 * the animations that follow it that play together with it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Game.BattleTable
{
    public abstract class TableAnimation
    {
        public abstract IEnumerator update(BattleTableManager table);
        public virtual bool blockAnimInGroup(TableAnimation other) => false;
        public virtual IEnumerable<TableAnimation> getGroupedAnimations(IEnumerable<TableAnimation> following) => Enumerable.Empty<TableAnimation>();
    }
}
