using System.Linq;
using Game;
using TouhouCardEngine;
using TouhouHeartstone;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Card pools as the game saves and loads them, and the names their events have in the editor.
    /// </summary>
    public class CardPoolTests
    {
        [Fact]
        public void eventsAndTriggerTimesHaveTheirEditorNames()
        {
            var main = new MainManager();
            var events = new EventDefine[] { new TurnStartEventDefine(), new DamageEventDefine(), new SetArmorEventDefine(), new TestEventDefine() };
            Assert.Equal(new[] { "回合开始", "伤害", "护甲改变", "Test" }, events.getEventTypeNamesForEditor(main));
            Assert.Equal(new[] { "回合开始时", "回合开始后", "伤害时", "伤害后", "护甲改变时", "护甲改变后", "Test时", "Test后" }, events.getEventTriggerTimes().getEventTriggerTimeNamesForEditor(main));
        }
        class TestEventDefine : EventDefine
        {
            public override System.Threading.Tasks.Task execute(TouhouCardEngine.Interfaces.IEventArg arg) => System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
