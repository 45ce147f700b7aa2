/*
 * Converts the game's card pool metadata, translated texts, color targets, color modifications and
 * card skins to and from MessagePack-serializable mirror classes. A constructor builds each mirror
 * from its live object, and toInfo, toSkin or deserialize turns it back. Mirrors copy fields one
 * to one, and enums are stored as ints and cast back. Lists of texts, animation refs and sound
 * refs are sorted with GBStringComparer when saved, so the written order does not depend on the
 * order of the live collections. Translations travel as a base value plus a language-to-text
 * dictionary, which is replayed onto a fresh object on load.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MessagePack;
using MessagePack.Resolvers;

using UnityEngine;

using TouhouCardEngine;
using Game.Animations;
using UI;
using TouhouHeartstone;
using Controllers;

namespace Game {
	[Serializable]
	[MessagePackObject]
	public class SerializableCardPoolInfo {
		/// <summary>
		/// The Key numbers are MessagePack array positions, so changing or reusing one makes
		/// previously saved pools read into the wrong fields.
		/// </summary>
		[Key(0)]
		public int versionNumber;
		[Key(1)]
		public long cardPoolId;
		[Key(2)]
		public int editTime;
		[Key(3)]
		public string cardPoolName;
		[Key(4)]
		public string imageResPath;
		[Key(5)]
		public CardPoolReference[] dependencyRefs;
		[Key(6)]
		public List<SerializableLocalizedString> localizedStrings;
		[Key(7)]
		public List<SerializableLocalizedResource> localizedResources;

		/// <summary>
		/// IgnoreMember keeps both directory fields out of the MessagePack data. After
		/// deserialization they stay null unless the caller assigns them before toInfo copies them
		/// across.
		/// </summary>
		[IgnoreMember]
		public string texturesDir;
		[IgnoreMember]
		public string soundsDir;
		
		public SerializableCardPoolInfo() { }
		public SerializableCardPoolInfo( CardPoolInfo info ) {
			cardPoolId = info.cardPoolId;
			cardPoolName = info.cardPoolNameKey;
			imageResPath = info.imageResPathKey;
			versionNumber = info.versionNumber;
			editTime = info.editTime;
			
			dependencyRefs = info.dependencyRefs;
			
			texturesDir = info.texturesDir;
			soundsDir = info.soundsDir;
			
			localizedStrings = info.localizedStrings.Count >= 0 ? info.localizedStrings.ConvertAll( r => new SerializableLocalizedString( r ) ) : null;
			// Sorting by base text with GBStringComparer keeps the saved order the same for the
			// same set of strings.
			localizedStrings?.Sort( ( a, b ) => GBStringComparer.Default.Compare( a.value, b.value ) );
			localizedResources = info.localizedResources.Count >= 0 ? info.localizedResources.ConvertAll( r => new SerializableLocalizedResource( r ) ) : null;
			localizedResources?.Sort( ( a, b ) => GBStringComparer.Default.Compare( a.value, b.value ) );
		}
		
		/// <summary>
		/// A null text list, as read from data that holds none, becomes an empty list here, so the
		/// returned info holds no null text collections.
		/// </summary>
		public CardPoolInfo toInfo() {
			return new CardPoolInfo() {
				cardPoolId = cardPoolId,
				cardPoolNameKey = cardPoolName,
				imageResPathKey = imageResPath,
				versionNumber = versionNumber,
				editTime = editTime,
				dependencyRefs = dependencyRefs,
				
				texturesDir = texturesDir,
				soundsDir = soundsDir,
				
				localizedStrings = localizedStrings?.ConvertAll( s => s.deserialize() ) ?? new List<LocalizedString>(),
				localizedResources = localizedResources?.ConvertAll( s => s.deserialize() ) ?? new List<LocalizedResource>()
			};
		}
	}

	[Serializable]
	[MessagePackObject]
	[Union( 0, typeof( SerializableLocalizedString ) )]
	[Union( 1, typeof( SerializableLocalizedResource ) )]
	public abstract class SerializableLocalizedObject<T> {
		[Key(0)]
		public T value;

		[Key(1)]
		public Dictionary<string, T> dictionary;

		public SerializableLocalizedObject() { }
		public SerializableLocalizedObject( LocalizedObject<T> obj ) {
			value = obj.value;

			// Pairs each language with its translation and drops the pairs whose translation is
			// null. If none remain, dictionary stays null rather than empty, and the value saves
			// only its base text.
			var translates = obj.getAllLanguages().Select( l => new ValueTuple<string, T>( l, obj.getTranslation( l ) ) ).Where( p => p.Item2 != null );
			if ( translates.Count() > 0 ) {
				dictionary = translates.ToDictionary( p => p.Item1, p => p.Item2 );
			}
		}

		/// <summary>
		/// Only replays translations, skipping a null dictionary or null entries. The base value
		/// must already be set by the subclass, as deserialize does through the constructor.
		/// </summary>
		protected void applyDeserialize( LocalizedObject<T> obj ) {
			if ( dictionary != null ) {
				foreach ( var pair in dictionary ) {
					if ( pair.Value != null ) {
						obj.setTranslation( pair.Key, pair.Value );
					}
				}
			}
		}
	}

	[Serializable]
	[MessagePackObject]
	public class SerializableLocalizedString : SerializableLocalizedObject<string> {
		public SerializableLocalizedString() : base() { }
		public SerializableLocalizedString( LocalizedString str ) : base( str ) { }
		public LocalizedString deserialize() {
			LocalizedString s = new LocalizedString( value );
			applyDeserialize( s );
			return s;
		}
	}
	[Serializable]
	[MessagePackObject]
	public class SerializableLocalizedResource : SerializableLocalizedObject<string> {
		public SerializableLocalizedResource() : base() { }
		public SerializableLocalizedResource( LocalizedResource str ) : base( str ) { }
		public LocalizedResource deserialize() {
			LocalizedResource s = new LocalizedResource( value );
			applyDeserialize( s );
			return s;
		}
	}

	[Serializable]
	[MessagePackObject]
	public class SerializableColorTarget {
    	[Key(0)]
    	public string path;
    	[Key(1)]
		public int type;
		[Key(2)]
		public int particleType;
		[Key(3)]
		public int index;

		public SerializableColorTarget( ColorTarget colorTarget ) {
			type = (int)( colorTarget.type );
			particleType = (int)( colorTarget.particleType );
			index = colorTarget.index;
			path = colorTarget.path;
		}

		/// <summary>
		/// The stored ints are cast straight back, so renumbering ColorTargetType or
		/// ParticleColorTarget changes what old saved data means.
		/// </summary>
		public ColorTarget deserialize() {
			return new ColorTarget() {
				type = (ColorTargetType)type,
				particleType = (ParticleColorTarget)particleType,
				index = index,
				path = path,
			};
		}
	}

	[Serializable]
	[MessagePackObject]
	public class SerializableColorModifyData {
    	[Key(0)]
		public DefineReference animationRef;
		[Key(1)]
		public int targetIndex;
		[Key(2)]
		public float r;
		[Key(3)]
		public float g;
		[Key(4)]
		public float b;

		public SerializableColorModifyData() { }
		public SerializableColorModifyData( ColorModifyData colorTarget ) {
			animationRef = colorTarget.animationRef;
			targetIndex = colorTarget.targetIndex;
			r = colorTarget.r;
			g = colorTarget.g;
			b = colorTarget.b;
		}

		public ColorModifyData deserialize() {
			return new ColorModifyData() {
				animationRef = animationRef,
				targetIndex = targetIndex,
				r = r,
				g = g,
				b = b,
			};
		}
	}

	[Serializable]
	[MessagePackObject]
	public class SerializableCardSkinData {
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
		/// The constructor does not fill this field, but it still holds key 8, which keeps keys 9
		/// and 10 at their positions.
		/// </summary>
		[Obsolete]
    	[Key(8)]
		public string _language;
    	
    	[Key(9)]
		public List<SerializableSkinAnimationRef> _animationRefs = new List<SerializableSkinAnimationRef>();
    	[Key(10)]
		public List<SerializableSkinSoundRef> _soundRefs = new List<SerializableSkinSoundRef>();

		public SerializableCardSkinData() { }
		public SerializableCardSkinData( CardSkinData skin ) {
			_id = skin.id;
			_skinId = skin.skinId;
			_illustrator = skin.illustrator;
			_skinName = skin.skinName;
			_name = skin.nameKey;
			_subname = skin.subnameKey;
			_imagePath = skin.imagePathKey;
			_desc = skin.descKey;
			
			foreach ( var anim in skin.getAllAnimRefs() ) {
				_animationRefs.Add( new SerializableSkinAnimationRef( anim ) );
			}
			// Animation refs sort through their own CompareTo with GBStringComparer, and sound
			// refs sort by name, so the saved order is fixed for the same content.
			_animationRefs.Sort( ( a, b ) => a.CompareTo( b, GBStringComparer.Default ) );
			
			foreach ( var snd in skin.getAllSoundRefs() ) {
				_soundRefs.Add( new SerializableSkinSoundRef( snd ) );
			}
			_soundRefs.Sort( ( a, b ) => GBStringComparer.Default.Compare( a.name, b.name ) );
		}

		public CardSkinData toSkin() {
			CardSkinData skin = new CardSkinData() {
				id = _id,
				skinId = _skinId,
				illustrator = _illustrator,
				skinName = _skinName,
				nameKey = _name,
				subnameKey = _subname,
				imagePathKey = _imagePath,
				descKey = _desc,
			};

			// Either list can be null when the stored data holds nil for it, which replaces the
			// field initializer. The guard then simply leaves the skin without refs of that kind.
			if ( _animationRefs != null && _animationRefs.Count > 0 ) {
				foreach ( var animation in _animationRefs ) {
					skin.addAnimRef( animation.toRef() );
				}
			}
			if ( _soundRefs != null && _soundRefs.Count > 0 ) {
				foreach ( var snd in _soundRefs ) {
					skin.addSoundRef( snd.toRef() );
				}
			}
			return skin;
		}
	}
}
