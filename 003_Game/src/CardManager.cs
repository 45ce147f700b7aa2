/*
 * Keeps the card pools the game has loaded, by id, and the defines it has besides theirs: the
 * node functions of the effect editor's library, found by their attributes, and the events of
 * the engine and the rules. Card pools are saved and read back with MessagePack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using MessagePack.Resolvers;
using TouhouCardEngine;
using TouhouHeartstone;

namespace Game
{
    public class CardManager
    {
        public CardManager(MainManager main)
        {
            this.main = main;
        }
        /// <summary>
        /// Card pools are saved with MessagePack; the values typed into graph nodes keep their types.
        /// </summary>
        public static readonly MessagePackSerializerOptions serializerOptions = MessagePackSerializerOptions.Standard.WithResolver(TypelessContractlessStandardResolver.Instance);

        readonly ActionDefine[] builtinActionDefines = ActionDefineHelper.getMethodActionDefines(typeof(EffectEditorLibrary));
        readonly EventDefine[] builtinEventDefines = new[] { typeof(EventDefine).Assembly, typeof(THHGame).Assembly }
            .SelectMany(a => a.GetTypes())
            .Where(t => typeof(EventDefine).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
            .Select(t => (EventDefine)Activator.CreateInstance(t))
            .ToArray();

        public byte[] saveCardPool(CardPool cardPool) => MessagePackSerializer.Serialize(new SerializableCardPool(cardPool), serializerOptions);
        /// <summary>
        /// Reads a saved card pool back under the id and keeps it; its graphs may use the defines of the pools kept before.
        /// </summary>
        public CardPool loadCardPool(long cardPoolId, byte[] bytes)
        {
            var cardPool = MessagePackSerializer.Deserialize<SerializableCardPool>(bytes, serializerOptions).toCardPool(cardPoolId, main, findType);
            cardPools[cardPoolId] = cardPool;
            return cardPool;
        }
        public CardPool getCardPool(long cardPoolId) => cardPools.TryGetValue(cardPoolId, out var cardPool) ? cardPool : null;

        /// <summary>
        /// The action define the reference points at, of the library or of a kept card pool; nothing where the game has none.
        /// </summary>
        public ActionDefine getLocalActionDefine(ActionReference actRef)
        {
            if (actRef == null)
                return null;
            return builtinActionDefines.FirstOrDefault(d => d.getReference() == actRef)
                ?? getCardPool(actRef.cardPoolId)?.actionDefineList.FirstOrDefault(d => d.defineId == actRef.defineId);
        }
        /// <summary>
        /// The reference of the library's node function with the name, or with it as an old name; nothing where there is none.
        /// </summary>
        public ActionReference getBuiltinActionReferenceFromName(string name)
        {
            return builtinActionDefines.FirstOrDefault(d => d.editorName == name || d.obsoleteNames.Contains(name))?.getReference();
        }
        /// <summary>
        /// The event the reference points at, by its name or an old name, of its kept card pool; the engine's and the
        /// rules' events are looked up too when includeBuiltin is set. Nothing where the game has none.
        /// </summary>
        public EventDefine getLocalEventDefine(EventReference eventRef, bool includeBuiltin)
        {
            var eventDefine = getCardPool(eventRef.cardPoolId)?.eventDefineList.FindEventDefine(eventRef);
            return eventDefine ?? (includeBuiltin ? builtinEventDefines.FindEventDefine(eventRef) : null);
        }
        public Type findType(string typeName) => GraphTypes.getTypeByName(typeName);

        readonly MainManager main;
        readonly Dictionary<long, CardPool> cardPools = new Dictionary<long, CardPool>();
    }
}
