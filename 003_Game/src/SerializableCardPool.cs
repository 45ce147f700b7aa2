/*
 * Converts a card pool into MessagePack-keyed lists of serializable definitions and rebuilds it
 * from them. Saving maps each runtime list through the matching serializable type's constructor.
 * Loading in toCardPool runs in a fixed order: it resets the per-load caches, builds a node
 * definer whose lookups read those caches, fills the caches from the stored action definitions,
 * and only then converts cards, buffs and rule logic, whose graphs call back into the definer to
 * resolve action and event references. References to this pool are answered from the caches, and
 * references to other pools go to the card manager.
 */
using MessagePack;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using TouhouCardEngine;
using TouhouHeartstone;
using UI;
using Game.Animations;

namespace Game
{
    [MessagePackObject(keyAsPropertyName: false)]
    [Serializable]
    public class SerializableCardPool
    {
        /// <summary>
        /// Built anew by each toCardPool call; its action and event finders call back into this
        /// instance's caches and the pool id given to that call.
        /// </summary>
        [BsonIgnore]
        private INodeDefiner _nodeDefiner;
        /// <summary>
        /// Action defines rebuilt from actionDefineList during the current load; they answer
        /// same-pool action lookups and are copied into the pool's actionDefineList.
        /// </summary>
        [BsonIgnore]
        private List<GeneratedActionDefine> _genActionDefines;
        /// <summary>
        /// Event defines generated for event-trigger actions during the current load; they answer
        /// same-pool event lookups and are copied into the pool's eventDefineList.
        /// </summary>
        [BsonIgnore]
        private List<EventDefine> _loadedEventDefines;
        /// <summary>
        /// Members are written and read by integer key, not by name, so changing a key number makes
        /// stored data load into the wrong member.
        /// </summary>
        [Key(4)]
        public List<SerializableActionDefine> actionDefineList;
        [Key(5)]
        public List<SerializableAnimationDefine> animationDefineList;
        [Key(6)]
        public List<SerializableGeneratedRuleLogic> ruleLogicList;
        [Key(7)]
        public string originLanguage;
        [Key(8)]
        public List<SerializableLocalizedString> localizedStringList;
        [Key(9)]
        public List<SerializableLocalizedResource> localizedResourceList;
        /// <summary>
        /// Keys 0 to 3 start as empty lists, so an object built by the parameterless constructor
        /// still converts in toCardPool, which uses these four without null checks.
        /// </summary>
        [Key(0)]
        public List<SerializableCardDefine> cardDefineList = new List<SerializableCardDefine>();
        [Key(1)]
        public List<SerializableCardSkinData> cardSkinList = new List<SerializableCardSkinData>();
        [Key(2)]
        public List<SerializableBuffDefine> buffDefineList = new List<SerializableBuffDefine>();
        [Key(3)]
        public List<SerializableBuffSkin> buffSkinList = new List<SerializableBuffSkin>();
        /// <summary>
        /// MessagePack skips this member, and the converting constructor never fills it, so it
        /// stays an empty list.
        /// </summary>
        [IgnoreMember][Obsolete]
        public List<SerializableActionNodeGraphInfo> actionNodeGraphInfoList = new List<SerializableActionNodeGraphInfo>();

        public SerializableCardPool()
        {

        }

        public SerializableCardPool(CardPool cardPool)
        {
            if (cardPool == null) { throw new ArgumentNullException("cardPool"); }
            originLanguage = cardPool.originLanguage;
            // Every list is sorted, so the saved order is the same for the same content.
            cardDefineList = cardPool.cardDefineList.ConvertAll(c => new SerializableCardDefine(c));
            cardDefineList.Sort((a, b) => a.id.CompareTo(b.id));
            cardSkinList = cardPool.cardSkinList.ConvertAll(s => new SerializableCardSkinData(s));
            cardSkinList.Sort((a, b) =>
            {
                var result = a._id.CompareTo(b._id); // 按卡牌ID排序
                if (result != 0) return result;
                return a._skinId.CompareTo(b._skinId); // 按皮肤ID排序
            });
            buffDefineList = cardPool.buffDefineList.ConvertAll(b => new SerializableBuffDefine(b));
            buffDefineList.Sort((a, b) => a.id.CompareTo(b.id));
            buffSkinList = cardPool.buffSkinList.ConvertAll(s => new SerializableBuffSkin(s));
            buffSkinList.Sort((a, b) => a.buffId.CompareTo(b.buffId));
            // An empty source gets a fresh empty list instead of a conversion, so the field is
            // non-null after this constructor either way.
            if (cardPool.actionDefineList.Count > 0)
            {
                actionDefineList = cardPool.actionDefineList.ConvertAll(a => new SerializableActionDefine(a));
            }
            else
            {
                actionDefineList = new List<SerializableActionDefine>();
            }
            actionDefineList.Sort((a, b) => a.id.CompareTo(b.id));
            animationDefineList = cardPool.animationDefineList.ConvertAll(a => new SerializableAnimationDefine(a));
            animationDefineList.Sort((a, b) => a.id.CompareTo(b.id));
            ruleLogicList = cardPool.ruleLogicList.ConvertAll(r => r.ToSerializable());
            ruleLogicList.Sort((a, b) => a.id.CompareTo(b.id));
            // Stored as null unless at least one entry is non-null; for example a list holding
            // only two nulls is saved as null, which toCardPool turns back into an empty list.
            // When any entry is non-null, the whole list is converted. For resources, the ?.
            // makes a null source list store null too.
            localizedStringList = cardPool.localizedStringList.Count(v => v != null) > 0 ? cardPool.localizedStringList.ConvertAll(s => new SerializableLocalizedString(s)) : null;
            localizedStringList?.Sort((a, b) => GBStringComparer.Default.Compare(a.value, b.value));
            localizedResourceList = cardPool.localizedResourceList?.Count(v => v != null) > 0 ? cardPool.localizedResourceList.ConvertAll(s => new SerializableLocalizedResource(s)) : null;
            localizedResourceList?.Sort((a, b) => GBStringComparer.Default.Compare(a.value, b.value));
        }

        /// <summary>
        /// cardPoolId is stamped on every rebuilt define and decides which references are looked up
        /// in this load's caches and which go to mainManager's card manager; typeFinder is used
        /// only when converting actions.
        /// </summary>
        public CardPool toCardPool(long cardPoolId, MainManager mainManager, TypeFinder typeFinder)
        {
            // Resetting both caches before the definer is built keeps lookups during this load
            // limited to this pool's own actions and events.
            _genActionDefines = new List<GeneratedActionDefine>();
            _loadedEventDefines = new List<EventDefine>();
            _nodeDefiner = new THHNodeDefiner(
                new ActionDefineFinder((actRef, name) => getLoadingActionDefine(cardPoolId, mainManager, actRef, name)),
                new EventTriggerTimeFinder(eventRef => getLoadingEventDefine(cardPoolId, mainManager, eventRef)));
            // Has to run before cards, buffs and rule logic are converted, since their graphs
            // resolve action and event references through the caches this call fills.
            getGeneratedActionDefines(cardPoolId, mainManager, typeFinder);

            List<CardDefine> cardDefines = cardDefineList.ConvertAll((SerializableCardDefine c) =>
            {
                var define = c.toCardDefine(_nodeDefiner);
                define.cardPoolId = cardPoolId;
                // Effects generated from a card keep only a card reference, with the buff
                // reference cleared.
                foreach (var buff in define.getGeneratedEffects())
                {
                    buff.buffDefineRef = null;
                    buff.cardDefineRef = define.getDefineRef();
                }
                return define;
            });
            List<GeneratedBuffDefine> buffDefines = buffDefineList.ConvertAll((SerializableBuffDefine b) =>
            {
                var define = b.toGeneratedBuffDefine(_nodeDefiner);
                define.cardPoolId = cardPoolId;
                // Buff effects are the reverse: the buff reference is set and the card reference
                // cleared.
                foreach (var buff in define.effectList)
                {
                    buff.buffDefineRef = define.getDefineRef();
                    buff.cardDefineRef = null;
                }

                return define;
            });
            // Optional lists that are null in stored data become empty lists, so the rebuilt pool
            // holds no null for these.
            List<GeneratedAnimationDefine> loadedAnimations = animationDefineList?.ConvertAll((SerializableAnimationDefine b) => b.toAnimDefine()) ?? new List<GeneratedAnimationDefine>();
            List<LocalizedString> loadedLocalizedStrings = localizedStringList?.ConvertAll(s => s.deserialize()) ??
                new List<LocalizedString>();
            List<LocalizedResource> loadedLocalizedResources = localizedResourceList?.ConvertAll(r => r.deserialize()) ??
                new List<LocalizedResource>();

            // The action and event lists are new lists built from the caches, so the returned pool
            // does not share those list instances with this object.
            return new CardPool
            {
                originLanguage = originLanguage,
                cardDefineList = cardDefines,
                buffDefineList = buffDefines,
                actionDefineList = new List<GeneratedActionDefine>(_genActionDefines),
                animationDefineList = loadedAnimations,
                ruleLogicList = ruleLogicList?.ConvertAll(r => r.deserialize(_nodeDefiner)) ?? new List<GeneratedRuleLogic>(),
                localizedStringList = loadedLocalizedStrings,
                localizedResourceList = loadedLocalizedResources,
                cardSkinList = cardSkinList.ConvertAll<CardSkinData>(s => s.toSkin()),
                buffSkinList = buffSkinList.ConvertAll(s => s.toSkin()),
                eventDefineList = new List<EventDefine>(_loadedEventDefines),
            };
        }

        /// <summary>
        /// Three passes: convert each stored action and make an event define for each event-trigger
        /// action, then define every graph's nodes, then add every graph's connections. Nodes are
        /// defined only once all actions are cached, so a graph can refer to any action of this
        /// pool whether it comes earlier or later in the list.
        /// </summary>
        private void getGeneratedActionDefines(long cardPoolId, MainManager main, TypeFinder typeFinder)
        {
            List<SerializableActionDefine> ds = actionDefineList ?? new List<SerializableActionDefine>();
            foreach (var sad in ds)
            {
                var define = sad.toGeneratedActionDefine(typeFinder);
                define.cardPoolId = cardPoolId;
                _genActionDefines.Add(define);
                if (define.type == NodeDefineType.EventTriggerAction)
                {
                    // Generated in the first pass, so event references in any graph of this pool
                    // resolve when nodes are defined.
                    _loadedEventDefines.Add(main.eventManager.generateEventDefineForActionDefine(define));
                }
            }
            foreach (var define in _genActionDefines)
            {
                define.graph.DefineNodes(_nodeDefiner);
                define.graph.DefineGeneratedActionDefine(define);
            }
            foreach (var define in _genActionDefines)
            {
                var graph = define.graph;
                // Connections come from the stored action whose id equals the rebuilt define's id
                // and are resolved against the rebuilt graph.
                NodeConnection[] gconns = ds.FirstOrDefault(d => d.id == define.defineId).graph.GetConnections(graph);
                graph.AddConnections(gconns);
            }
        }

        /// <summary>
        /// With a reference, a matching pool id searches this load's actions by defineId and any
        /// other pool id asks the card manager. Without one, the name is first tried as a built-in
        /// action; if that gives nothing, the first loaded action with that editorName is used, and
        /// null is returned when neither matches.
        /// </summary>
        private ActionDefine getLoadingActionDefine(long cardPoolId, MainManager mainManager, ActionReference actRef, string name)
        {
            CardManager cardManager = mainManager.card;
            ActionDefine ret = null;
            if (actRef != null)
            {
                if (actRef.cardPoolId == cardPoolId)
                {
                    ret = _genActionDefines.FirstOrDefault(a => a.defineId == actRef.defineId);
                }
                else
                {
                    ret = cardManager.getLocalActionDefine(actRef);
                }
            }
            else
            {
                actRef = cardManager.getBuiltinActionReferenceFromName(name);
                if (actRef != null)
                {
                    ret = cardManager.getLocalActionDefine(actRef);
                }
                if (ret == null)
                {
                    ret = _genActionDefines.FirstOrDefault(a => a.editorName == name);
                }
            }
            return ret;
        }

        /// <summary>
        /// Same-pool events come from those generated in getGeneratedActionDefines; events of other
        /// pools come from the card manager.
        /// </summary>
        private EventDefine getLoadingEventDefine(long curCardPoolId, MainManager mainManager, EventReference eventRef)
        {
            CardManager cardManager = mainManager.card;
            if (eventRef.cardPoolId == curCardPoolId)
            {
                return EventDefineHelper.FindEventDefine(_loadedEventDefines, eventRef);
            }
            return cardManager.getLocalEventDefine(eventRef, true);
        }
    }
}
