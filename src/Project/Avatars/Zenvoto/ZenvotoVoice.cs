/*
 * Supplies voice clips for three moods: idle, funny and sad. Load reads twelve numbered folders
 * under Resources "Voices/Zenvoto/" into sound packs and keeps each pack in a public field. It
 * then groups the four packs of each mood into a SoundProviderPack, and the Get methods ask that
 * mood's group for a clip. Load must run before any Get method, since the groups are null until
 * then.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Project.Avatars.Zenvoto
{
	/// <summary> Поставщик аудиоклипов голоса Маши </summary>
	public sealed class ZenvotoVoice
	{

		/// <summary>
		/// A non-empty customPath also loads clips from each pack folder name with that suffix
		/// appended, for example "Voices/Zenvoto/Funny1" plus customPath.
		/// </summary>
		public ZenvotoVoice( string customPath = null ) {

			_customPath = customPath;
		}

		/// <summary> Загрузка ресурсов голоса Маши </summary>
		public void Load()
		{
			// Each call builds new packs and groups, so calling Load again replaces the earlier
			// ones rather than adding to them.
			zenvotoFunnySounds1 = loadCustom("Funny1");
			zenvotoFunnySounds2 = loadCustom("Funny2");
			zenvotoFunnySounds3 = loadCustom("Funny3");
			zenvotoFunnySounds4 = loadCustom("Funny4");
			zenvotoSadSounds1 = loadCustom("Sad1");
			zenvotoSadSounds2 = loadCustom("Sad2");
			zenvotoSadSounds3 = loadCustom("Sad3");
			zenvotoSadSounds4 = loadCustom("Sad4");
			zenvotoIdleSounds1 = loadCustom("Idle1");
			zenvotoIdleSounds2 = loadCustom("Idle2");
			zenvotoIdleSounds3 = loadCustom("Idle3");
			zenvotoIdleSounds4 = loadCustom("Idle4");
			
			var funnyPack = new SoundProviderPack();
			funnyPack.Add( zenvotoFunnySounds1 );
			funnyPack.Add( zenvotoFunnySounds2 );
			funnyPack.Add( zenvotoFunnySounds3 );
			funnyPack.Add (zenvotoFunnySounds4);
			_funny = funnyPack;
			
			var sadPack = new SoundProviderPack();
			sadPack.Add( zenvotoSadSounds1 );
			sadPack.Add( zenvotoSadSounds2 );
			sadPack.Add( zenvotoSadSounds3 );
			sadPack.Add (zenvotoSadSounds4);
			_sad = sadPack;
			
			var idlePack = new SoundProviderPack();
			idlePack.Add( zenvotoIdleSounds1 );
			idlePack.Add( zenvotoIdleSounds2 );
			idlePack.Add( zenvotoIdleSounds3 );
			idlePack.Add (zenvotoIdleSounds4);
			_idle = idlePack;
		}
		
		/// <summary> Загрузка звукового пакета </summary>
		private SoundPack loadCustom( string packName ) {


			// A folder with no clips adds none, so a pack can end up empty; custom-suffix clips
			// are added after the base folder's clips.
			var pack = new SoundPack();
			pack.AddRange( Resources.LoadAll<AudioClip>( "Voices/Zenvoto/" + packName ) );
			if( !string.IsNullOrEmpty( _customPath ) ) {
				pack.AddRange( Resources.LoadAll<AudioClip>( "Voices/Zenvoto/" + packName + _customPath ) );
			}

			return pack;
		}
		
		public ISoundProvider zenvotoFunnySounds1;
		public ISoundProvider zenvotoFunnySounds2;
		public ISoundProvider zenvotoFunnySounds3;
		public ISoundProvider zenvotoFunnySounds4;
		public ISoundProvider zenvotoSadSounds1;
		public ISoundProvider zenvotoSadSounds2;
		public ISoundProvider zenvotoSadSounds3;
		public ISoundProvider zenvotoSadSounds4;
		public ISoundProvider zenvotoIdleSounds1;
		public ISoundProvider zenvotoIdleSounds2;
		public ISoundProvider zenvotoIdleSounds3;
		public ISoundProvider zenvotoIdleSounds4;
		
		private string _customPath;
		private ISoundProvider _idle;
		private ISoundProvider _funny;
		private ISoundProvider _sad;
		
		/// <summary> Фраза Маши из пула серии idle </summary>
		public AudioClip GetIdleSound()
		{
			return _idle.GetSound();
		}
		
		public AudioClip GetFunnySound()
		{
			return _funny.GetSound();
		}
		
		public AudioClip GetSadSound()
		{
			return _sad.GetSound();
		}
	}
}
