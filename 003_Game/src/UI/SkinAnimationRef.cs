/*
 * The animation that a skin plays for a node of a card's graph: the animation define it names,
 * where its source and target are found, how long it keeps another of its kind from starting,
 * and the colours the skin gives it. The node knows its reference by a key kept among its
 * properties.
 */
using System.Collections.Generic;
using Game.Animations;
using TouhouCardEngine;

namespace UI
{
    public enum SkinPositionType
    {
        Player,
        Opponent,
        SelfCard,
        TargetCards,
        CardTempVar,
        CardVarName
    }

    public class SkinAnimationRef
    {
        const string NODE_KEY_PROP_NAME = "skinAnimationKey";

        public SkinAnimationRef(string key, DefineReference animRef)
        {
            this.key = key;
            this.animRef = animRef;
        }
        public string key;
        public DefineReference animRef;
        public SkinPositionType sourcePosition;
        public string sourcePositionVarName;
        public SkinPositionType targetPosition;
        public string targetPositionVarName;
        public float blockSameTime;
        public List<ColorModifyData> colorModifies = new List<ColorModifyData>();

        public static string getNodeKey(Node node) => node.propDict.TryGetValue(NODE_KEY_PROP_NAME, out var key) ? key as string : null;
        public static void setNodeKey(Node node, string key) => node.propDict[NODE_KEY_PROP_NAME] = key;
    }
}
