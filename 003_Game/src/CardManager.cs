/*
 * Keeps the card pools the game has loaded and finds their defines.
 */
using MessagePack;
using MessagePack.Resolvers;

namespace Game
{
    public class CardManager
    {
        /// <summary>
        /// Card pools are saved with MessagePack; the values typed into graph nodes keep their types.
        /// </summary>
        public static readonly MessagePackSerializerOptions serializerOptions = MessagePackSerializerOptions.Standard.WithResolver(TypelessContractlessStandardResolver.Instance);
    }
}
