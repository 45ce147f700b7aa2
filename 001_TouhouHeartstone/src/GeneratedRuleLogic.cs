/*
 * Turns rule logic stored in action graphs into game behaviour. GeneratedRule holds both kinds of
 * logic. On game init it runs the game-start game logics one after another, awaiting each, and
 * then enables every event logic. On close it runs the game-end logics and then disables the event
 * logics. Player enter and exit logics get the player as a flow argument. Each enabled event logic
 * is wrapped in an EventRuleLogicTrigger, which hands condition checks and invocation back to the
 * logic together with the game it was enabled for. Both logic kinds run from their graph's entry
 * node on a fresh Flow each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TouhouCardEngine;
using TouhouCardEngine.Interfaces;

namespace TouhouHeartstone
{
    public class EventRuleLogicTrigger : Trigger
    {
        public CardEngine game;
        public GeneratedRuleEventLogic logic;
        public EventRuleLogicTrigger(CardEngine game, GeneratedRuleEventLogic logic)
        {
            this.game = game;
            this.logic = logic;
        }

        /// <summary>
        /// Synchronous: the logic's check throws if the condition graph would need to await.
        /// </summary>
        public override bool checkCondition(IEventArg arg)
        {
            return this.logic.checkCondition(this.game, arg);
        }

        public override Task invoke(IEventArg arg)
        {
            return this.logic.execute(this.game, arg);
        }
        /// <summary>
        /// Every rule trigger reports the same priority, 0.
        /// </summary>
        public override int getPriority()
        {
            return 0;
        }
    }
    public class GeneratedRule : Rule
    {
        /// <summary>
        /// Filled once by ToArray, so later changes to the enumerable passed in do not reach the
        /// rule.
        /// </summary>
        public GeneratedRuleLogic[] logics;
       
        public GeneratedRule(IEnumerable<GeneratedRuleLogic> logics)
        {
            this.logics = logics.ToArray();
        }
        /// <summary>
        /// Event logics are enabled only after all game-start logics finish, so events raised
        /// during game start do not reach this rule's event triggers.
        /// </summary>
        public override async Task onGameInit(CardEngine game, GameOption options)
        {
            foreach (var i in logics.OfType<GeneratedRuleGameLogic>().Where(s =>s.type == GameRuleLogicType.GameStart))
            {
                await i.execute(game);
            }
            foreach (var i in logics.OfType<GeneratedRuleEventLogic>())
            {
                i.enable(game);
            }
        }

        /// <summary>
        /// Game-end logics run while the event triggers are still registered, so events they raise
        /// can still fire event logics; the triggers are removed only afterwards.
        /// </summary>
        public override async Task onGameClose(CardEngine game)
        {
            foreach (var i in logics.OfType<GeneratedRuleGameLogic>().Where(s => s.type == GameRuleLogicType.GameEnd))
            {
                await i.execute(game);
            }
            foreach (var i in logics.OfType<GeneratedRuleEventLogic>())
            {
                i.disable(game);
            }
        }

        /// <summary>
        /// Each player-enter logic gets its own dictionary with the player under key "玩家", which
        /// execute copies into the flow environment as a named argument.
        /// </summary>
        public override async Task onPlayerInit(CardEngine game, Player player)
        {
            foreach (var i in logics.OfType<GeneratedRuleGameLogic>().Where(s => s.type == GameRuleLogicType.PlayerEnter))
            {
                Dictionary<string, object> dic = new Dictionary<string, object>()
                {
                    { "玩家",player}
                };
                await i.execute(game, dic);
            }
        }

        public override async Task onPlayerExit(CardEngine game, Player player)
        {
            foreach (var i in logics.OfType<GeneratedRuleGameLogic>().Where(s => s.type == GameRuleLogicType.PlayerExit))
            {
                Dictionary<string, object> dic = new Dictionary<string, object>()
                {
                    { "玩家",player}
                };
                await i.execute(game, dic);
            }
        }

        /// <summary>
        /// Nothing happens on run; all work is done in the init, close and player hooks and in the
        /// registered triggers.
        /// </summary>
        public override Task onGameRun(CardEngine game)
        {
            return Task.CompletedTask;
        }
    }
    public class GeneratedRuleEventLogic : GeneratedRuleLogic,ICloneable
    {
        /// <summary>
        /// Searched on every access, so it follows the current graph; it is null when the graph is
        /// null or holds no EventRuleEntryNode.
        /// </summary>
        public EventRuleEntryNode entryNode
        {
            get => this.graph?.findEventRuleEntryNode();
        }
        public EventTriggerTime triggerTime { get; private set; }
        public GeneratedRuleEventLogic(EventTriggerTime triggerTime)
        {
            this.triggerTime = triggerTime;
            ActionGraph g = new ActionGraph();
            g.createEventRuleEntryNode(triggerTime);
            this.graph = g;
        }
        /// <summary>
        /// The graph is used as given, so a graph without an EventRuleEntryNode makes
        /// checkCondition return false and execute do nothing.
        /// </summary>
        public GeneratedRuleEventLogic(EventTriggerTime triggerTime,ActionGraph graph)
        {
            this.triggerTime = triggerTime;
            this.graph = graph;

        }
        /// <summary>
        /// Each call registers a new trigger, so enabling twice fires the logic twice per event
        /// until disable removes both.
        /// </summary>
        public void enable(CardEngine game)
        {
            EventRuleLogicTrigger trigger = new EventRuleLogicTrigger(game, this);
            game.triggers.register(this.triggerTime, trigger);
        }
        public void disable(CardEngine game)
        {
            // Matches by reference to this logic instance, so a clone's triggers are left
            // registered.
            game.triggers.removeAll(this.triggerTime, (t) =>
            {
                return t is EventRuleLogicTrigger r && r.logic == this;
            });
        }
        /// <summary>
        /// Returns false when there is no entry node, and true when the condition port is missing
        /// or unconnected. Otherwise it evaluates the port on a new flow carrying the event arg.
        /// The resulting task must already be complete, or InvalidOperationException is thrown.
        /// </summary>
        public bool checkCondition(CardEngine game,IEventArg arg)
        {
            var entry = this.entryNode;
            if(entry != null)
            {
                Flow flow = new Flow(new FlowEnv(game, null, null, arg));
                var condPort = entry.getTriggerCondtionValuePort();
                if (condPort == null || condPort.getConnectedOutputPort() == null)
                {
                    return true;
                }
                var task = game.getValue<bool>(flow, condPort);
                if (task.IsCompleted)
                {
                    return task.Result;
                }
                else
                {
                    throw new InvalidOperationException("不能在条件中调用需要等待的动作");
                }
            }
            return false;
        }
        public Task execute(CardEngine game, IEventArg arg)
        {
            var entry = this.entryNode;
            if (entry != null)
            {
                Flow flow = new Flow(new FlowEnv(game, null, null, arg));

                // Starts from the entry's action output port on a new Flow, so no flow state
                // carries over between firings.
                return game.runActions(flow, entry.getActionOutputPort());
            }
            return Task.CompletedTask;
        }
        public GeneratedRuleEventLogic Clone()
        {
            // The copy gets the cloned graph plus cardPoolId, id and name; it is not enabled,
            // because triggers refer to the original instance.
            return new GeneratedRuleEventLogic(this.triggerTime, this.graph.Clone())
            {
                cardPoolId = this.cardPoolId,
                id = this.id,
                name = this.name
            };
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }
    }
    public class GeneratedRuleGameLogic : GeneratedRuleLogic,ICloneable
    {
        public GameRuleEntryNode entryNode
        {
            // Takes the first GameRuleEntryNode and is null-safe on both the graph and its node
            // list.
            get => this.graph?.nodes?.OfType<GameRuleEntryNode>().FirstOrDefault();
        }
        public GameRuleLogicType type { get; private set; }
        public GeneratedRuleGameLogic(GameRuleLogicType type)
        {
            this.type = type;
            ActionGraph g = new ActionGraph();
            g.createGameRuleEntryNode(type);
            this.graph = g;
        }
        public GeneratedRuleGameLogic(GameRuleLogicType type, ActionGraph graph)
        {
            this.type = type;
            this.graph = graph;

        }
        /// <summary>
        /// Arguments are copied into the FlowEnv before the Flow is built; null means no arguments.
        /// Without an entry node this returns a completed task.
        /// </summary>
        public Task execute(CardEngine game, Dictionary<string, object> arguments = null)
        {
            var entry = this.entryNode;
            if(entry != null)
            {
                var flowEnv = new FlowEnv(game, null, null, null);
                if(arguments != null){
                    foreach(var argument in arguments)
                    {
                        flowEnv.SetArgument(argument.Key, argument.Value);
                    }
                }
                Flow flow = new Flow(flowEnv);
                return game.runActions(flow, entry.getActionOutputPort());
            }
            return Task.CompletedTask;
        }
        public GeneratedRuleGameLogic Clone()
        {
            return new GeneratedRuleGameLogic(this.type, this.graph.Clone())
            {
                cardPoolId=this.cardPoolId,
                id=this.id,
                name=this.name
            };
        }

        object ICloneable.Clone()
        {
            return this.Clone();
        }
    }
    public abstract class  GeneratedRuleLogic
    {
        public long cardPoolId;
        public int id;
        public string name;
        /// <summary>
        /// Only subclasses can replace the graph.
        /// </summary>
        public ActionGraph graph { get; protected set; }

        
    }
}
