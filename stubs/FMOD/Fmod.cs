// Stand-in for the FMOD Ex event API (the sound engine): only what SoundManager and
// SoundManagerAlpha call. Nothing is heard: a system loads a bank file from its media path, hands
// out groups and events by path, and each event keeps whether it plays, its volume and its
// parameters, for the host to list.
using System.Collections.Generic;
using System.IO;

namespace FMOD
{
	public enum RESULT { OK, ERR_FILE_NOTFOUND, ERR_INVALID_HANDLE, ERR_NOTREADY }
	public enum INITFLAGS { NORMAL }
	public enum EVENT_INITFLAGS { NORMAL }
	public enum EVENT_MODE { DEFAULT }

	public static class Error
	{
		public static string String(RESULT result) => result switch
		{
			RESULT.OK => "No errors.",
			RESULT.ERR_FILE_NOTFOUND => "File not found.",
			RESULT.ERR_NOTREADY => "The event system is not initialised or has no bank loaded.",
			_ => "An invalid object handle was used.",
		};
	}

	public class System { }

	public class EventCategory { }

	public static class Event_Factory
	{
		public static RESULT EventSystem_Create(ref EventSystem eventsystem)
		{
			eventsystem = new EventSystem();
			EventSystem.Live.Add(eventsystem);
			return RESULT.OK;
		}
	}

	public class EventSystem
	{
		/// <summary>For the host: the systems created and not yet released.</summary>
		public static readonly List<EventSystem> Live = new List<EventSystem>();
		/// <summary>For the host: the events handed out, in order.</summary>
		public readonly List<Event> Events = new List<Event>();
		public readonly List<string> Groups = new List<string>();

		bool initialised;
		bool loaded;
		string mediaPath = "";

		public RESULT init(int maxchannels, INITFLAGS flags, global::System.IntPtr extradriverdata, EVENT_INITFLAGS eventflags)
		{
			if (!Live.Contains(this)) return RESULT.ERR_INVALID_HANDLE;
			initialised = true;
			return RESULT.OK;
		}

		public RESULT setMediaPath(string path)
		{
			if (!Live.Contains(this)) return RESULT.ERR_INVALID_HANDLE;
			mediaPath = path;
			return RESULT.OK;
		}

		public RESULT load(string file)
		{
			if (!initialised) return RESULT.ERR_NOTREADY;
			if (!File.Exists(Path.Combine(mediaPath, file))) return RESULT.ERR_FILE_NOTFOUND;
			loaded = true;
			return RESULT.OK;
		}

		public RESULT getGroup(string name, bool cacheevents, ref EventGroup group)
		{
			if (!loaded || !Live.Contains(this)) return RESULT.ERR_NOTREADY;
			group = new EventGroup(this, name);
			return RESULT.OK;
		}

		public RESULT update() => Live.Contains(this) ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;

		public RESULT release()
		{
			if (!Live.Remove(this)) return RESULT.ERR_INVALID_HANDLE;
			foreach (var e in Events) e.playing = false;
			return RESULT.OK;
		}
	}

	public class EventGroup
	{
		readonly EventSystem system;
		public readonly string Path;
		internal EventGroup(EventSystem system, string path) { this.system = system; Path = path; system.Groups.Add(path); }

		public RESULT getEvent(string name, EVENT_MODE mode, ref Event evt)
		{
			if (!EventSystem.Live.Contains(system)) return RESULT.ERR_INVALID_HANDLE;
			evt = new Event(this, name);
			system.Events.Add(evt);
			return RESULT.OK;
		}

		/// <summary>Frees the group's events: they stop.</summary>
		public RESULT freeEventData()
		{
			foreach (var e in system.Events)
				if (e.Group == this) e.playing = false;
			return RESULT.OK;
		}
	}

	public class Event
	{
		public readonly EventGroup Group;
		/// <summary>Its path within its group.</summary>
		public readonly string Path;
		internal bool playing;
		public bool Playing => playing;
		public float Volume { get; private set; } = 1;
		public readonly List<EventParameter> Parameters = new List<EventParameter>();
		internal Event(EventGroup group, string path) { Group = group; Path = path; }

		public RESULT start() { playing = true; return RESULT.OK; }
		public RESULT stop() { playing = false; return RESULT.OK; }
		public RESULT setVolume(float volume) { Volume = volume; return RESULT.OK; }

		public RESULT getParameter(string name, ref EventParameter parameter)
		{
			parameter = Parameters.Find(p => p.Name == name);
			if (parameter == null) Parameters.Add(parameter = new EventParameter(name));
			return RESULT.OK;
		}
	}

	/// <summary>Keeps its value within its range, 0 to 1.</summary>
	public class EventParameter
	{
		public readonly string Name;
		public float Value { get; private set; }
		const float Min = 0, Max = 1;
		internal EventParameter(string name) { Name = name; }

		public RESULT setValue(float value)
		{
			Value = value < Min ? Min : value > Max ? Max : value;
			return RESULT.OK;
		}

		public RESULT getValue(ref float value) { value = Value; return RESULT.OK; }
		public RESULT getRange(ref float rangemin, ref float rangemax) { rangemin = Min; rangemax = Max; return RESULT.OK; }
	}
}
