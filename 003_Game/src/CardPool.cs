/*
 * A card pool as the game uses it: its cards, buffs, actions and events written in the effect
 * editor, its animations and rule logics, how its cards and buffs look, and its texts and
 * resources with their translations.
 */
using System.Collections.Generic;
using Game.Animations;
using TouhouCardEngine;
using TouhouHeartstone;
using UI;

namespace Game
{
    public class CardPool
    {
        public string originLanguage;
        public List<CardDefine> cardDefineList = new List<CardDefine>();
        public List<GeneratedBuffDefine> buffDefineList = new List<GeneratedBuffDefine>();
        public List<GeneratedActionDefine> actionDefineList = new List<GeneratedActionDefine>();
        public List<EventDefine> eventDefineList = new List<EventDefine>();
        public List<GeneratedAnimationDefine> animationDefineList = new List<GeneratedAnimationDefine>();
        public List<GeneratedRuleLogic> ruleLogicList = new List<GeneratedRuleLogic>();
        public List<LocalizedString> localizedStringList = new List<LocalizedString>();
        public List<LocalizedResource> localizedResourceList = new List<LocalizedResource>();
        public List<CardSkinData> cardSkinList = new List<CardSkinData>();
        public List<BuffSkin> buffSkinList = new List<BuffSkin>();
    }

    /// <summary>
    /// How a buff of a card pool is shown: the keys of its name and description.
    /// </summary>
    public class BuffSkin
    {
        public int buffId;
        public string nameKey;
        public string descKey;
    }
}
