// Stand-in for the Spine runtime and spine-unity (skeletal animation): a skeleton's animations are names with
// durations (from a SkeletonDataAsset; a name the data lacks lasts one second), an AnimationState plays them on
// tracks in game time and raises Start, Complete and End as Spine 2.x does; nothing is drawn.
// src/Spine defines AttachmentLoader, TextureLoader and Timeline, so they are not defined here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine {

	public class Animation {
		public string name;
		public float duration;
		public string Name { get { return name; } }
		public float Duration { get { return duration; } set { duration = value; } }
		public Animation( string name, float duration ) { this.name = name; this.duration = duration; }
	}

	public class BoneData {
		public string Name { get; private set; }
		public BoneData Parent { get; private set; }
		public float Length;
		public BoneData( string name, BoneData parent ) { Name = name; Parent = parent; }
	}

	public class Bone {
		public BoneData Data { get; private set; }
		public Bone Parent { get; private set; }
		public float X, Y, Rotation, ScaleX = 1, ScaleY = 1;
		public float WorldX, WorldY, WorldRotation;
		public Bone( BoneData data, Bone parent ) { Data = data; Parent = parent; }
		/// <summary>
		/// Spine resets a bone to the position, rotation and scale stored in its BoneData; here
		/// every bone goes to zero offset and rotation with unit scale, whatever its data.
		/// </summary>
		public void SetToSetupPose() { X = Y = Rotation = 0; ScaleX = ScaleY = 1; }
	}

	public class Skin {
		public string Name { get; private set; }
		public Skin( string name ) { Name = name; }
	}

	public abstract class Attachment {
		public string Name { get; private set; }
		protected Attachment( string name ) { Name = name; }
	}
	public class RegionAttachment : Attachment { public string Path; public RegionAttachment( string name ) : base(name) { } }
	public class MeshAttachment : Attachment { public string Path; public MeshAttachment( string name ) : base(name) { } }
	public class SkinnedMeshAttachment : Attachment { public string Path; public SkinnedMeshAttachment( string name ) : base(name) { } }
	public class BoundingBoxAttachment : Attachment { public float[] Vertices = new float[0]; public BoundingBoxAttachment( string name ) : base(name) { } }

	public class AtlasPage {
		public string name;
		public object rendererObject;
		public int width, height;
	}

	public class EventData {
		public string Name { get; private set; }
		public EventData( string name ) { Name = name; }
	}
	public class Event {
		public EventData Data { get; private set; }
		public int Int;
		public float Float;
		public string String;
		public Event( EventData data ) { Data = data; }
	}

	public class SkeletonData {
		public string Name;
		public readonly List<Animation> Animations = new List<Animation>();
		public readonly List<BoneData> Bones = new List<BoneData>();
		public readonly List<Skin> Skins = new List<Skin>();

		/// <summary> The named animation; one the data does not list is added with a duration of one second. </summary>
		public Animation FindAnimation( string animationName ) {
			if( animationName == null ) throw new ArgumentNullException("animationName");
			var a = Animations.Find(x => x.name == animationName);
			if( a == null ) {
				a = new Animation(animationName, 1f);
				Animations.Add(a);
			}
			return a;
		}
		public BoneData FindBone( string boneName ) { return Bones.Find(b => b.Name == boneName); }
		public Skin FindSkin( string skinName ) { return Skins.Find(s => s.Name == skinName); }
	}

	public class AnimationStateData {
		public SkeletonData SkeletonData { get; private set; }
		public float DefaultMix;
		public AnimationStateData( SkeletonData skeletonData ) { SkeletonData = skeletonData; }
		/// <summary>
		/// The body is empty, so no mix duration is recorded and entries switch with no crossfade.
		/// Spine stores the duration for the pair of animations and blends across it.
		/// </summary>
		public void SetMix( string fromName, string toName, float duration ) { }
	}

	public class Skeleton {
		public SkeletonData Data { get; private set; }
		public readonly List<Bone> Bones = new List<Bone>();
		public Skin Skin { get; private set; }
		public float X, Y;
		public bool FlipX, FlipY;
		public Skeleton( SkeletonData data ) {
			Data = data;
			foreach( var bd in data.Bones ) Bones.Add(new Bone(bd, bd.Parent == null ? null : Bones.Find(b => b.Data == bd.Parent)));
		}
		public Bone FindBone( string boneName ) { return Bones.Find(b => b.Data.Name == boneName); }
		/// <summary>
		/// Spine throws an ArgumentException for a skin name its data lacks; here a new empty skin
		/// with that name is made instead.
		/// </summary>
		public void SetSkin( string skinName ) { Skin = Data.FindSkin(skinName) ?? new Skin(skinName); }
		public void SetToSetupPose() { foreach( var b in Bones ) b.SetToSetupPose(); }
		public void SetBonesToSetupPose() { SetToSetupPose(); }
		/// <summary>
		/// The body is empty, so WorldX, WorldY and WorldRotation stay at zero, while Spine
		/// computes them from each bone's local transform and its parent.
		/// </summary>
		public void UpdateWorldTransform() { }
	}

	public class TrackEntry {
		public Animation Animation { get; internal set; }
		public bool Loop { get; set; }
		public float Time { get; set; }
		public float LastTime { get; internal set; } = -1;
		public float EndTime { get; set; }
		public float TimeScale { get; set; } = 1;
		public float Delay { get; set; }
		internal TrackEntry next;
		public TrackEntry Next { get { return next; } }
		public override string ToString() { return Animation == null ? "<none>" : Animation.name; }
	}

	/// <summary> Tracks of entries advanced by Update: Complete at each end of a loop, End when an entry is replaced,
	/// cleared, or (not looping) has run to its end with nothing queued. </summary>
	public class AnimationState {
		public delegate void StartEndDelegate( AnimationState state, int trackIndex );
		public delegate void EventDelegate( AnimationState state, int trackIndex, Event e );
		public delegate void CompleteDelegate( AnimationState state, int trackIndex, int loopCount );

		public event StartEndDelegate Start;
		public event StartEndDelegate End;
		/// <summary>
		/// Event is never raised here, because animations carry no timelines. Spine raises it for
		/// each event key the playing animation passes.
		/// </summary>
		public event EventDelegate Event;
		public event CompleteDelegate Complete;

		readonly List<TrackEntry> _tracks = new List<TrackEntry>();
		public AnimationStateData Data { get; private set; }
		public float TimeScale { get; set; } = 1;

		public AnimationState( AnimationStateData data ) { Data = data; }

		public TrackEntry GetCurrent( int trackIndex ) { return trackIndex < _tracks.Count ? _tracks[trackIndex] : null; }

		void SetCurrent( int index, TrackEntry entry ) {
			while( _tracks.Count <= index ) _tracks.Add(null);
			var current = _tracks[index];
			_tracks[index] = entry;
			if( current != null ) End?.Invoke(this, index);
			if( entry != null ) Start?.Invoke(this, index);
		}

		public TrackEntry SetAnimation( int trackIndex, string animationName, bool loop ) {
			return SetAnimation(trackIndex, Data.SkeletonData.FindAnimation(animationName), loop);
		}
		public TrackEntry SetAnimation( int trackIndex, Animation animation, bool loop ) {
			var entry = new TrackEntry { Animation = animation, Loop = loop, EndTime = animation.duration };
			SetCurrent(trackIndex, entry);
			return entry;
		}
		public TrackEntry AddAnimation( int trackIndex, string animationName, bool loop, float delay ) {
			var animation = Data.SkeletonData.FindAnimation(animationName);
			var entry = new TrackEntry { Animation = animation, Loop = loop, EndTime = animation.duration };
			var last = GetCurrent(trackIndex);
			if( last == null ) { SetCurrent(trackIndex, entry); return entry; }
			while( last.next != null ) last = last.next;
			last.next = entry;
			if( delay <= 0 ) delay = Math.Max(0, last.EndTime + delay);
			entry.Delay = delay;
			return entry;
		}
		public void ClearTrack( int trackIndex ) {
			if( trackIndex >= _tracks.Count || _tracks[trackIndex] == null ) return;
			_tracks[trackIndex] = null;
			End?.Invoke(this, trackIndex);
		}
		public void ClearTracks() { for( int i = 0; i < _tracks.Count; i++ ) ClearTrack(i); }

		public void Update( float delta ) {
			delta *= TimeScale;
			for( int i = 0; i < _tracks.Count; i++ ) {
				var current = _tracks[i];
				if( current == null ) continue;
				current.Time += delta * current.TimeScale;
				if( current.next != null ) {
					if( current.LastTime - current.next.Delay >= 0 ) {
						var next = current.next;
						next.Time = current.LastTime - next.Delay;
						SetCurrent(i, next);
					}
				} else if( !current.Loop && current.LastTime >= current.EndTime ) {
					ClearTrack(i);
				}
			}
		}

		/// <summary> Raises Complete when an entry passes its end (each loop), then marks the time as applied. </summary>
		public void Apply( Skeleton skeleton ) {
			// The skeleton argument is ignored, so no bone is posed. Only Complete is raised and
			// LastTime is advanced, whereas Spine applies each track's timelines to the skeleton.
			for( int i = 0; i < _tracks.Count; i++ ) {
				var current = _tracks[i];
				if( current == null ) continue;
				float lastTime = current.LastTime, time = current.Time, endTime = current.EndTime;
				bool complete = endTime > 0 && (current.Loop ? lastTime >= 0 && Math.Floor(lastTime / endTime) < Math.Floor(time / endTime)
					: lastTime < endTime && time >= endTime);
				current.LastTime = time;
				if( complete ) Complete?.Invoke(this, i, (int)(time / endTime));
			}
		}
	}
}

/// <summary> A skeleton's data: its animations with their durations and its bones, filled from the asset's JSON. </summary>
public class SkeletonDataAsset : ScriptableObject {
	[Serializable]
	public class AnimationEntry {
		public string name = "";
		public float duration = 1;
	}
	public AnimationEntry[] animations = new AnimationEntry[0];
	public string[] bones = new string[0];
	public float defaultMix;
	Spine.SkeletonData _data;

	public Spine.SkeletonData GetSkeletonData( bool quiet ) {
		if( _data == null ) {
			_data = new Spine.SkeletonData { Name = name };
			foreach( var a in animations ) _data.Animations.Add(new Spine.Animation(a.name, a.duration));
			Spine.BoneData parent = null;
			// Every bone after the first gets the first bone as its parent, so the hierarchy is
			// one level deep. In Spine each bone's parent is read from the skeleton data.
			foreach( var b in bones ) { var bd = new Spine.BoneData(b, parent); _data.Bones.Add(bd); parent = parent ?? bd; }
		}
		return _data;
	}
	public Spine.AnimationStateData GetAnimationStateData() {
		return new Spine.AnimationStateData(GetSkeletonData(true)) { DefaultMix = defaultMix };
	}
}

public class SkeletonRenderer : MonoBehaviour {
	public SkeletonDataAsset skeletonDataAsset;
	public string initialSkinName = "default";
	[NonSerialized] public Spine.Skeleton skeleton;
	[NonSerialized] public bool valid;

	/// <summary> Without a data asset the skeleton has empty data, so the project's calls still run. </summary>
	public virtual void Reset() {
		if( skeletonDataAsset == null ) {
			skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
			skeletonDataAsset.name = name;
		}
		skeleton = new Spine.Skeleton(skeletonDataAsset.GetSkeletonData(false));
		skeleton.SetSkin(initialSkinName);
		valid = true;
	}
	public virtual void Awake() { Reset(); }
}

public class SkeletonAnimation : SkeletonRenderer {
	public float timeScale = 1;
	public bool loop;
	[NonSerialized] public Spine.AnimationState state;
	[SerializeField] string _animationName;

	/// <summary> Setting the same name again does nothing; null or empty clears track 0. </summary>
	public string AnimationName {
		get {
			var entry = state?.GetCurrent(0);
			return entry == null ? null : entry.Animation.name;
		}
		set {
			if( _animationName == value ) return;
			_animationName = value;
			if( string.IsNullOrEmpty(value) ) state.ClearTrack(0);
			else state.SetAnimation(0, value, loop);
		}
	}

	public override void Reset() {
		base.Reset();
		state = new Spine.AnimationState(skeletonDataAsset.GetAnimationStateData());
		if( !string.IsNullOrEmpty(_animationName) ) {
			state.SetAnimation(0, _animationName, loop);
			Update(0);
		}
	}

	public virtual void Update() { Update(Time.deltaTime); }
	public virtual void Update( float deltaTime ) {
		if( !valid ) return;
		deltaTime *= timeScale;
		state.Update(deltaTime);
		state.Apply(skeleton);
	}
}

public class SkeletonUtilityBone : MonoBehaviour {
	public enum Mode { Follow, Override }
	public string boneName = "";
	public Mode mode;
	[NonSerialized] public Spine.Bone bone;
}
