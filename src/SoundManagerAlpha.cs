/*
 * Plays game sounds through the FMOD Event API. OnEnable creates and initialises an event system
 * and loads the streamsound2 project. It then fetches each event from the streamsound2/various
 * group, starts the pitch and ambience events and reads the range of the rewind parameter. Update
 * advances the system every frame, and OnDisable frees the event data and releases the system.
 * Each parameterless Sound method starts or stops one event. Most calls pass their result to
 * ERRCHECK, which only logs, so a failed step does not stop the steps after it.
 */
using UnityEngine;

public class SoundManagerAlpha : MonoBehaviour
{
		static int pass;

		private FMOD.System system;
		private FMOD.EventSystem eventsystem;
		private FMOD.EventGroup eventgroup;
		private FMOD.EventCategory mastercategory;

		private FMOD.EventParameter rpm;
		private FMOD.EventParameter load;
		/// <summary>
		/// Bounds of the rewind event's tremblements_rewind parameter, filled by getRange at the
		/// end of OnEnable.
		/// </summary>
		private float rangemin;
		private float rangemax;
		private float rangecurrent;


		/// <summary>
		/// Holds the outcome of the most recent FMOD call made through this field; being public,
		/// Unity shows it in the Inspector.
		/// </summary>
		public FMOD.RESULT result;

	    private FMOD.Event pitch;
		private FMOD.Event play;
		private FMOD.Event pause;
		private FMOD.Event forward;
		private FMOD.Event rewind;
		private FMOD.Event element1;
		private FMOD.Event interrupteur;
		private FMOD.Event plateformeDeroulante;
		private FMOD.Event respawn;
		private FMOD.Event mainPlatformL4;

		private FMOD.EventParameter paramRewind;
		
		// Use this for initialization, again each time the component is enabled
		void OnEnable ()
		{
				result = FMOD.Event_Factory.EventSystem_Create (ref eventsystem);
				ERRCHECK (result);
				
				// 64 is the channel count passed to the underlying FMOD system.
				result = eventsystem.init (64, FMOD.INITFLAGS.NORMAL, System.IntPtr.Zero, FMOD.EVENT_INITFLAGS.NORMAL);
				ERRCHECK (result);
				
				// Logs only when init succeeded; a failure was already logged by ERRCHECK.
				if (result == FMOD.RESULT.OK)
						Debug.Log ("FMOD init! " + result);
				
				// The media path is prepended to the file name, so load reads Sounds/streamsound2.fev
				// among the streaming assets, which a built player keeps as they are.
				result = eventsystem.setMediaPath (Application.streamingAssetsPath + "/Sounds/");
				ERRCHECK (result);
				
				result = eventsystem.load ("streamsound2.fev");
				ERRCHECK (result);

				result = eventsystem.getGroup ("streamsound2/various", false, ref eventgroup);
		        ERRCHECK (result);

				// Event paths are relative to the group. A failed lookup is only logged, so the
				// matching Sound method later acts on an event that was never fetched.
				result = eventgroup.getEvent ("feedbacks/play", FMOD.EVENT_MODE.DEFAULT, ref play);
				ERRCHECK (result);

				result = eventgroup.getEvent ("pitch", FMOD.EVENT_MODE.DEFAULT, ref pitch);
				ERRCHECK (result);

		
				result = eventgroup.getEvent ("feedbacks/pause", FMOD.EVENT_MODE.DEFAULT, ref pause);
				ERRCHECK (result);
		
				result = eventgroup.getEvent ("feedbacks/forward", FMOD.EVENT_MODE.DEFAULT, ref forward);
				ERRCHECK (result);
		
				result = eventgroup.getEvent ("feedbacks/rewind", FMOD.EVENT_MODE.DEFAULT, ref rewind);
				ERRCHECK (result);

				result = eventgroup.getEvent ("ambiance/element1", FMOD.EVENT_MODE.DEFAULT, ref element1);
				ERRCHECK (result);

				result = eventgroup.getEvent ("feedbacks/int_blanc_noir", FMOD.EVENT_MODE.DEFAULT, ref interrupteur);
				ERRCHECK (result);

				result = eventgroup.getEvent ("plateforme/plateforme_laterale_legere", FMOD.EVENT_MODE.DEFAULT, ref plateformeDeroulante);
				ERRCHECK (result);
		
				result = eventgroup.getEvent ("feedbacks/respawn", FMOD.EVENT_MODE.DEFAULT, ref respawn);
				ERRCHECK (result);

				result = eventgroup.getEvent ("plateforme/plateforme_laterale_grosse", FMOD.EVENT_MODE.DEFAULT, ref mainPlatformL4);
				ERRCHECK (result);
		
				// play it
				result = pitch.start ();
				// Volume 0.6 is set after start, and the ERRCHECK below sees the setVolume result.
				result = pitch.setVolume(0.6f);
				ERRCHECK (result);
		
				result = element1.start ();
				ERRCHECK (result);

				// The parameter is taken from the rewind event instance fetched above, so it reads
				// that instance's value.
				result = rewind.getParameter ("tremblements_rewind", ref paramRewind);
				ERRCHECK (result);
		
				result = paramRewind.getRange (ref rangemin, ref rangemax);
				ERRCHECK (result);
	
		}
				
		// Update is called once per frame
		void Update ()
		{
				// Must run every frame so FMOD advances its events; this result is not checked.
				result = eventsystem.update ();

				float distCourant = 0;
				result = paramRewind.getValue (ref distCourant);
				 
		}

		/// <summary>
		/// No method in this class calls these; Unity's SendMessage can reach private methods by
		/// name.
		/// </summary>
		void SoundPlay ()
		{
				result = play.start ();
				ERRCHECK (result);
		}
		
		void SoundPause ()
		{
				result = pause.start ();
				ERRCHECK (result);
		}
		
		void SoundForward ()
		{
				result = forward.start ();
				ERRCHECK (result);
		}
		
		void SoundRewind ()
		{
		
				result = rewind.start ();
				ERRCHECK (result);
		}

		void SoundInterrupteurBlancANoir ()
		{
				result = interrupteur.start ();
				ERRCHECK (result);
		}

		void SoundPlatformeLateralePlay()
		{
				result = plateformeDeroulante.start();
				ERRCHECK(result);
		}

		/// <summary>
		/// Stops the lateral platform sound; a later SoundPlatformeLateralePlay starts it again.
		/// </summary>
		void SoundPlatformeLateraleStop()
		{
			result = plateformeDeroulante.stop();
			ERRCHECK(result);
		}

		void SoundMainPlaformL4Play ()
			{
					result = mainPlatformL4.start ();
					ERRCHECK (result);
				}
				
				void SoundMainPlaformL4Pause ()
				{
					result = mainPlatformL4.stop ();
					ERRCHECK (result);
		}
		void SoundRespawn ()
		{		
				result = respawn.start ();
				ERRCHECK (result);
		}
				
		/// <summary>
		/// Event data is freed before the system is released. OnEnable loads it all again when the
		/// component is enabled again.
		/// </summary>
		void OnDisable ()
		{
		FMOD.RESULT res = eventgroup.freeEventData ();
		ERRCHECK(res);

				res = eventsystem.release ();
				ERRCHECK (res);
				     
		}
				
		/// <summary>
		/// Logs the result code with FMOD's text for it and never throws, so the caller carries on.
		/// </summary>
		void ERRCHECK (FMOD.RESULT result)
		{
				if (result != FMOD.RESULT.OK) {
						Debug.Log ("FMOD error! " + result + " - " + FMOD.Error.String (result));
				}
		}
}
