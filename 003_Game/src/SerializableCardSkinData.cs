/*
 * Stores a card skin's identity, text keys, image path and its animation and sound references in
 * MessagePack form, converting from a CardSkinData and back. References are wrapped one by one on
 * save and added back through addAnimRef and addSoundRef on load, in stored order.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace Game
{
    [Serializable]
    [MessagePackObject(keyAsPropertyName: false)]
    public class SerializableCardSkinData
    {
        [Key(0)]
        public int _id;
        [Key(1)]
        public int _skinId;
        [Key(2)]
        public string _illustrator;
        [Key(3)]
        public string _skinName;
        [Key(4)]
        public string _name;
        [Key(5)]
        public string _subname;
        [Key(6)]
        public string _imagePath;
        [Key(7)]
        public string _desc;
        /// <summary>
        /// Neither the converting constructor nor toSkin touches this; key 8 stays taken so the
        /// keys after it keep their numbers.
        /// </summary>
        [Key(8)][Obsolete]
        public string _language;
        /// <summary>
        /// Starts empty so the converting constructor can append directly; stored data may still
        /// leave it null, which toSkin checks for.
        /// </summary>
        [Key(9)]
        public List<SerializableSkinAnimationRef> _animationRefs = new List<SerializableSkinAnimationRef>();
        [Key(10)]
        public List<SerializableSkinSoundRef> _soundRefs = new List<SerializableSkinSoundRef>();

        public SerializableCardSkinData()
        {

        }

        public SerializableCardSkinData(CardSkinData skin)
        {
            _id = skin.id;
            _skinId = skin.skinId;
            _illustrator = skin.illustrator;
            _skinName = skin.skinName;
            _name = skin.nameKey;
            _subname = skin.subnameKey;
            _imagePath = skin.imagePathKey;
            _desc = skin.descKey;

            // Each animation reference the skin reports is wrapped and appended.
            foreach (var a in skin.getAllAnimRefs())
            {
                _animationRefs.Add(new SerializableSkinAnimationRef(a));
            }
            // Animation refs sort through their own CompareTo with GBStringComparer, and sound
            // refs sort by name, so the saved order is fixed for the same content.
            _animationRefs.Sort((a, b) => a.CompareTo(b, GBStringComparer.Default));
            foreach (var s in skin.getAllSoundRefs())
            {
                _soundRefs.Add(new SerializableSkinSoundRef(s));
            }
            _soundRefs.Sort((a, b) => GBStringComparer.Default.Compare(a.name, b.name));

        }

        public CardSkinData toSkin()
        {
            CardSkinData skin = new CardSkinData
            {
                id = _id,
                skinId = _skinId,
                illustrator = _illustrator,
                skinName = _skinName,
                nameKey = _name,
                subnameKey = _subname,
                imagePathKey = _imagePath,
                descKey = _desc,
            };
            // Null or empty lists add no references to the new skin.
            if (_animationRefs != null && _animationRefs.Count > 0)
            {
                foreach (var a in _animationRefs)
                {
                    skin.addAnimRef(a.toRef());
                }
            }
            // Sound references follow the same rule as animation references.
            if (_soundRefs != null && _soundRefs.Count > 0)
            {
                foreach (var s in _soundRefs)
                {
                    skin.addSoundRef(s.toRef());
                }
            }
            return skin;
        }
    }
}
