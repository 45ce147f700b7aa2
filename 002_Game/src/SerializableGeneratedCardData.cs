/*
 * Turns a whole card pool into a MessagePack-serializable form and rebuilds it. Saving converts
 * each list and sorts it by id (skins by card id, then skin id), so the output order is fixed.
 * Loading in toCardPool first creates every generated action define, plus an event define for each
 * event action. It then gives a node definer to the card, buff and rule graphs. That definer
 * resolves action and event references against the just-loaded defines when they belong to this
 * pool, and against the card manager otherwise. Rule logics are stored through a tagged abstract
 * base with a game-logic and an event-logic subclass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using MessagePack.Resolvers;
using MongoDB.Bson.Serialization.Attributes;
using UnityEngine;
using TouhouCardEngine;
using Game.Animations;
using UI;
using TouhouHeartstone;

namespace Game {
	[Serializable]
	[MessagePackObject]
	public class SerializableCardPool {
    	[Key(0)]
		public List<SerializableCardDefine> cardDefineList = new List<SerializableCardDefine>();
    	[Key(1)]
		public List<SerializableCardSkinData> cardSkinList = new List<SerializableCardSkinData>();
    	[Key(2)]
		public List<SerializableBuffDefine> buffDefineList = new List<SerializableBuffDefine>();
    	[Key(3)]
		public List<SerializableBuffSkin> buffSkinList = new List<SerializableBuffSkin>();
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
		/// IgnoreMember keeps this list out of MessagePack data, and nothing in this class reads or
		/// writes it.
		/// </summary>
		[Obsolete]
		[IgnoreMember]
		public List<SerializableActionNodeGraphInfo> actionNodeGraphInfoList = new List<SerializableActionNodeGraphInfo>();

		/// <summary>
		/// Load-time state shared by toCardPool and the finder callbacks. Each toCardPool call
		/// replaces all three fields, so defines from one load are not seen by the next.
		/// </summary>
		[BsonIgnore]
		private INodeDefiner _nodeDefiner;

		[BsonIgnore]
		private List<GeneratedActionDefine> _genActionDefines;

		[BsonIgnore]
		private List<EventDefine> _loadedEventDefines;
		
		public SerializableCardPool() { }

		public SerializableCardPool( CardPool cardPool ) {
			if ( cardPool == null ) {
				throw new ArgumentNullException( nameof( cardPool ) );
			}
			originLanguage = cardPool.originLanguage;

			cardDefineList = cardPool.cardDefineList.ConvertAll( c => new SerializableCardDefine( c ) );
			cardDefineList.Sort( (a,b)=> a.id.CompareTo( b.id ) );
			cardSkinList = cardPool.cardSkinList.ConvertAll( s => new SerializableCardSkinData( s ) );

			cardSkinList.Sort( ( a, b ) =>
			{
				var result = a._id.CompareTo( b._id ); // 按卡牌ID排序
				if ( result != 0 ) return result;
				return a._skinId.CompareTo( b._skinId ); // 按皮肤ID排序
			} );

			buffDefineList = cardPool.buffDefineList.ConvertAll( b => new SerializableBuffDefine( b ) );
			buffDefineList.Sort( ( a, b ) => a.id.CompareTo( b.id ) );
			buffSkinList = cardPool.buffSkinList.ConvertAll( s => new SerializableBuffSkin( s ) );
			buffSkinList.Sort( ( a, b ) => a.buffId.CompareTo( b.buffId ) );

			// Both branches leave a list, so the sort below always has one, and an empty source
			// saves as an empty list rather than null.
			if ( cardPool.actionDefineList.Count > 0 ) {
				actionDefineList = cardPool.actionDefineList.ConvertAll( a => new SerializableActionDefine( a as GeneratedActionDefine ) );
			}
			else {
				actionDefineList = new List<SerializableActionDefine>();
			}
			actionDefineList.Sort( ( a, b ) => a.id.CompareTo( b.id ) );

			animationDefineList = cardPool.animationDefineList.ConvertAll( a => new SerializableAnimationDefine( a as GeneratedAnimationDefine ) );
			animationDefineList.Sort( ( a, b ) => a.id.CompareTo( b.id ) );

			ruleLogicList = cardPool.ruleLogicList.ConvertAll( r => SerializeHelper.ToSerializable( r as GeneratedRuleLogic ) );
			ruleLogicList.Sort( ( a, b ) => a.id.CompareTo( b.id ) );

			// The string list is saved only if it has a non-null entry, otherwise it is null. For
			// resources, the ?. makes a null source list compare as false, which also stores null.
			// toCardPool reads a null list back as an empty one.
			localizedStringList = cardPool.localizedStringList.Count( v => v != null ) > 0 ? cardPool.localizedStringList.ConvertAll( s => new SerializableLocalizedString( s ) ) : null;
			localizedStringList?.Sort( ( a, b ) => GBStringComparer.Default.Compare( a.value, b.value ) );
			localizedResourceList = cardPool.localizedResourceList?.Count( v => v != null ) > 0 ? cardPool.localizedResourceList.ConvertAll( s => new SerializableLocalizedResource( s ) ) : null;
			localizedResourceList?.Sort( ( a, b ) => GBStringComparer.Default.Compare( a.value, b.value ) );
		}

		/// <summary>
		/// getGeneratedActionDefines must run before cards, buffs and rules are converted. Their
		/// graphs resolve this pool's actions and events through _genActionDefines and
		/// _loadedEventDefines, which only that call fills. The finder lambdas capture cardPoolId
		/// to tell this pool's references from outside ones.
		/// </summary>
		public CardPool toCardPool( long cardPoolId, MainManager mainManager, TypeFinder typeFinder ) {
			_genActionDefines = new List<GeneratedActionDefine>();
			_loadedEventDefines = new List<EventDefine>();

			_nodeDefiner = new THHNodeDefiner(
				new ActionDefineFinder( ( actRef, name ) => getLoadingActionDefine( cardPoolId, mainManager, actRef, name ) ),
				new EventTriggerTimeFinder( ( eventRef ) => getLoadingEventDefine( cardPoolId, mainManager, eventRef ) )
				);

			getGeneratedActionDefines( cardPoolId, mainManager, typeFinder );

			List<CardDefine> cards = cardDefineList.ConvertAll( c =>
			{
				var card = c.toCardDefine( _nodeDefiner );
				card.cardPoolId = cardPoolId;
				// Card effects belong to their card: the buff ref is cleared and the card ref is
				// set to the card's own ref. Buff effects below get the mirror assignment.
				foreach ( var eff in card.getGeneratedEffects() ) {
					eff.buffDefineRef = null;
					eff.cardDefineRef = card.getDefineRef();
				}
				return card;
			} );

			List<GeneratedBuffDefine> buffs = buffDefineList.ConvertAll( b =>
			{
				var buff = b.toGeneratedBuffDefine( _nodeDefiner );
				buff.cardPoolId = cardPoolId;
				foreach ( var eff in buff.effectList ) {
					eff.buffDefineRef = buff.getDefineRef();
					eff.cardDefineRef = null;
				}
				return buff;
			} );

			List<Animations.GeneratedAnimationDefine> animDefines = animationDefineList?.ConvertAll( b => b.toAnimDefine() ) ?? new List<Animations.GeneratedAnimationDefine>();
			List<LocalizedString> localizedStrings = localizedStringList?.ConvertAll( s => s.deserialize() ) ?? new List<LocalizedString>();
			List<LocalizedResource> localizedResources = localizedResourceList?.ConvertAll( s => s.deserialize() ) ?? new List<LocalizedResource>();
			// Action and event lists are copied into new lists, so adding to or removing from the
			// returned pool's lists does not change this object's load state.
			return new CardPool {
				originLanguage = this.originLanguage,
				cardDefineList = cards,
				buffDefineList = buffs,
				actionDefineList = new List<GeneratedActionDefine>( _genActionDefines ),
				animationDefineList = animDefines,
				ruleLogicList = ruleLogicList?.ConvertAll( r => r.deserialize( _nodeDefiner ) ) ?? new List<GeneratedRuleLogic>(),
				localizedStringList = localizedStrings,
				localizedResourceList = localizedResources,
				cardSkinList = cardSkinList.ConvertAll( s => s.toSkin() ),
				buffSkinList = buffSkinList.ConvertAll( s => s.toSkin() ),
				eventDefineList = new List<EventDefine>(_loadedEventDefines)
			};
		}

		/// <summary>
		/// Works in three passes over all descriptors. First it creates every define, so any graph
		/// can find any action of this pool whatever the list order; event actions get their event
		/// define from the event manager here, before any graph asks for one. Second, it defines
		/// each graph's nodes through _nodeDefiner. Third, it reads connections from the descriptor
		/// with the matching defineId and adds them, once every graph's nodes exist.
		/// </summary>
		private void getGeneratedActionDefines( long cardPoolId, MainManager main, TypeFinder typeFinder ) {
			var descList = actionDefineList;

			foreach ( var desc in descList ) {
				var def = desc.toGeneratedActionDefine( typeFinder );
				def.cardPoolId = cardPoolId;
				_genActionDefines.Add( def );
				//如果这是一个事件行为，那么生成一个事件触发器。
				if ( def.type == NodeDefineType.eventAction ) {
					var eventDef = main.eventManager.generateEventDefineForActionDefine( def );
					_loadedEventDefines.Add( eventDef );
				}
			}

			foreach ( var define in _genActionDefines ) {
				define.graph.DefineNodes( _nodeDefiner );
				define.graph.DefineGeneratedActionDefine( define );
			}

			foreach ( var define in _genActionDefines ) {
				var graph = define.graph;
                var connections = descList.FirstOrDefault( d => d.id == define.defineId ).graph.GetConnections( graph );
				graph.AddConnections( connections );
			}
		}

		/// <summary>
		/// With a reference, cardPoolId picks the source. If it equals the loading pool (for
		/// example 5 and 5), the search runs over the defines made by getGeneratedActionDefines by
		/// defineId; otherwise the card manager supplies the define. Without a reference, a builtin
		/// action with that name is tried first, then a generated define whose editorName matches.
		/// Returns null if nothing matches.
		/// </summary>
		private ActionDefine getLoadingActionDefine( long cardPoolId, MainManager mainManager, ActionReference actRef, string name ) {
			var cardMgr = mainManager.card;
			ActionDefine define = null;
			if ( actRef != null ) {
				//如果卡池Id对应，说明被查找的行为是生成的行为，等待生成完之后应用前置。
				if ( actRef.cardPoolId == cardPoolId ) {
					define = _genActionDefines.FirstOrDefault( a => a.defineId == actRef.defineId );
				}
				//如果卡池不同，说明是外部的行为，直接拉取就可以了。
				else {
					define = cardMgr.getLocalActionDefine( actRef );
				}
			}
			else {
				actRef = cardMgr.getBuiltinActionReferenceFromName( name );
				if ( actRef != null ) {
					define = cardMgr.getLocalActionDefine( actRef );
				}
				if ( define == null ) {
					define = _genActionDefines.FirstOrDefault( a => a.editorName == name );
				}
			}
			return define;
		}

		/// <summary>
		/// Same split as for actions: this pool's events come from the event defines generated in
		/// the current load, and other pools' events come from the card manager.
		/// </summary>
		private EventDefine getLoadingEventDefine( long curCardPoolId, MainManager mainManager, EventReference eventRef ) {
			var cardMgr = mainManager.card;
			if ( eventRef.cardPoolId == curCardPoolId ) {
				return EventDefineHelper.FindEventDefine( _loadedEventDefines, eventRef );
			}
			else {
				return cardMgr.getLocalEventDefine( eventRef, true );
			}
		}
	}

	[Serializable]
	[MessagePackObject]
	[Union( 0, typeof( SerializableGeneratedRuleGameLogic ) )]
	[Union( 1, typeof( SerializableGeneratedRuleEventLogic ) )]
	public abstract class SerializableGeneratedRuleLogic {
		[Key(0)]
		public long cardPoolId;

		[Key(1)]
		public int id;

		[Key(2)]
		public string name;

		[Key(3)]
		public SerializableActionNodeGraph graph;

		/// <summary>
		/// Subclasses build the graph through the node definer and construct the concrete logic.
		/// They then call initLogic to restore cardPoolId, id and name.
		/// </summary>
		public abstract GeneratedRuleLogic deserialize( INodeDefiner nodeDefiner );

		public SerializableGeneratedRuleLogic() { }
		public SerializableGeneratedRuleLogic( GeneratedRuleLogic logic ) {
			graph = new SerializableActionNodeGraph( logic.graph );
			cardPoolId = logic.cardPoolId;
			id = logic.id;
			name = logic.name;
		}
        /// <summary>
        /// 把自己序列化的内容，应用逻辑中
        /// </summary>
		protected void initLogic( GeneratedRuleLogic logic ) {
			logic.cardPoolId = cardPoolId;
			logic.id = id;
			logic.name = name;
		}
	}
	[Serializable]
	[MessagePackObject]
	public class SerializableGeneratedRuleGameLogic : SerializableGeneratedRuleLogic {
		/// <summary>
		/// Key 4 continues after the base keys 0 to 3. The rule type is stored as an int and cast
		/// back to GameRuleLogicType on load.
		/// </summary>
		[Key(4)]
		public int type;
		public SerializableGeneratedRuleGameLogic() : base() { }
		public SerializableGeneratedRuleGameLogic( GeneratedRuleGameLogic logic ) : base( logic ) {
			this.type = (int)logic.type;
		}

		public override GeneratedRuleLogic deserialize( INodeDefiner nodeDefiner ) {
			var type = this.type;
			var graph = base.graph.toActionGraph( nodeDefiner );
			GeneratedRuleGameLogic logic = new GeneratedRuleGameLogic( (GameRuleLogicType)type, graph );
			base.initLogic( logic );
			return logic;
		}
	}
	[Serializable, MessagePackObject]
	public class SerializableGeneratedRuleEventLogic : SerializableGeneratedRuleLogic {
		/// <summary>
		/// The event subclass also uses key 4, holding the trigger time instead of a type.
		/// </summary>
		[Key(4)]
		public EventTriggerTime triggerTime;

		public SerializableGeneratedRuleEventLogic() : base() { }
		public SerializableGeneratedRuleEventLogic( GeneratedRuleEventLogic logic ) : base( logic ) {
			this.triggerTime = logic.triggerTime;
		}

		public override GeneratedRuleLogic deserialize( INodeDefiner nodeDefiner ) {
			var graph = base.graph.toActionGraph( nodeDefiner );
			GeneratedRuleEventLogic logic = new GeneratedRuleEventLogic( triggerTime, graph );
			base.initLogic( logic );
			return logic;
		}
	}
}
