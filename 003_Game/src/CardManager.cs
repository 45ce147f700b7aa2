/*
 * Keeps the defines the game has besides its card pools' own: the node functions of the effect
 * editor's library, found by their attributes, and the events of the engine and the rules.
 */
using System;
using System.Linq;
using MessagePack;
using MessagePack.Resolvers;
using TouhouCardEngine;
using TouhouHeartstone;

namespace Game
{
    public class CardManager
    {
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

        /// <summary>
        /// The action define the reference points at; nothing where the game has none.
        /// </summary>
        public ActionDefine getLocalActionDefine(ActionReference actRef) => builtinActionDefines.FirstOrDefault(d => d.getReference() == actRef);
        /// <summary>
        /// The reference of the library's node function with the name, or with it as an old name; nothing where there is none.
        /// </summary>
        public ActionReference getBuiltinActionReferenceFromName(string name)
        {
            return builtinActionDefines.FirstOrDefault(d => d.editorName == name || d.obsoleteNames.Contains(name))?.getReference();
        }
        /// <summary>
        /// The event the reference points at, by its name or an old name; the engine's and the rules' events are looked
        /// up when includeBuiltin is set. Nothing where the game has none.
        /// </summary>
        public EventDefine getLocalEventDefine(EventReference eventRef, bool includeBuiltin)
        {
            return includeBuiltin ? builtinEventDefines.FindEventDefine(eventRef) : null;
        }
        public Type findType(string typeName) => GraphTypes.getTypeByName(typeName);
    }
}
