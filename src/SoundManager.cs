/*
 * Wraps one FMOD event system in static state. Start creates and initialises it, loads the
 * streamsound2 project from the Sounds folder under streaming assets, looks up each event and
 * three parameters, then starts the pitch event at 0.5 and the first ambience element. The other
 * methods play, stop or adjust those cached events, so Start has to run first, Update has to be
 * called every frame so FMOD can advance, and OnDisable releases the system. HandlingActions turns
 * trigger values and hold amounts into pitch and shake parameter values for rewind and forward.
 */
using UnityEngine;

public static class SoundManager  {

    /// <summary>
    /// Shared by all methods and reassigned on each Start call.
    /// </summary>
    static FMOD.EventSystem eventsystem;
    static FMOD.EventGroup eventgroup;
    /// <summary>
    /// Holds only the latest FMOD call's result; each step overwrites it.
    /// </summary>
    static FMOD.RESULT result;


    static FMOD.Event pitch;
    static FMOD.Event element1;
    static FMOD.Event element2;
    static FMOD.Event element3;

    //Feedbacks

    //Play/Pause
    static FMOD.Event play;
    static FMOD.Event pause;

    //StartForward/Rewind
    static FMOD.Event forward;
    static FMOD.Event rewind;

    //Interrupteurs
    static FMOD.Event interrupteur;

    //Respawn
    static FMOD.Event respawn;

    //SAUT
    static FMOD.Event saut;

    //TeleportationX
    static FMOD.Event teleportation;

    //EndLevel
    static FMOD.Event endLevel;

    //PARAMETRES
    static FMOD.EventParameter _parameterPitch;
    static FMOD.EventParameter _parameterForward;
    static FMOD.EventParameter _parameterRewind;

    public static void Start()
    {
        result = FMOD.Event_Factory.EventSystem_Create(ref eventsystem);
        ERRCHECK(result);

        // Initialises with 64 channels and default flags.
        result = eventsystem.init(64, FMOD.INITFLAGS.NORMAL, System.IntPtr.Zero, FMOD.EVENT_INITFLAGS.NORMAL);
        ERRCHECK(result);

        if (result == FMOD.RESULT.OK)
        {

        }

        // The bank is a streaming asset, which a built player keeps as it is.
        result = eventsystem.setMediaPath(Application.streamingAssetsPath + "/Sounds/");

        ERRCHECK(result);

        result = eventsystem.load("streamsound2.fev");
        ERRCHECK(result);

        // Every event fetched below is looked up in this group by a path relative to it, for
        // example ambiance/element1.
        result = eventsystem.getGroup("streamsound2/various", false, ref eventgroup);

        result = eventgroup.getEvent("pitch", FMOD.EVENT_MODE.DEFAULT, ref pitch);
        result = eventgroup.getEvent("ambiance/element1", FMOD.EVENT_MODE.DEFAULT, ref element1);
        result = eventgroup.getEvent("ambiance/element2", FMOD.EVENT_MODE.DEFAULT, ref element2);
        result = eventgroup.getEvent("ambiance/element3", FMOD.EVENT_MODE.DEFAULT, ref element3);

        result = eventgroup.getEvent("feedbacks/play", FMOD.EVENT_MODE.DEFAULT, ref play);
        result = eventgroup.getEvent("feedbacks/pause", FMOD.EVENT_MODE.DEFAULT, ref pause);
        result = eventgroup.getEvent("feedbacks/forward", FMOD.EVENT_MODE.DEFAULT, ref forward);
        result = eventgroup.getEvent("feedbacks/rewind", FMOD.EVENT_MODE.DEFAULT, ref rewind);
        result = eventgroup.getEvent("feedbacks/int_blanc_noir", FMOD.EVENT_MODE.DEFAULT, ref interrupteur);
        result = eventgroup.getEvent("feedbacks/respawn", FMOD.EVENT_MODE.DEFAULT, ref respawn);
        result = eventgroup.getEvent("fin_de_niveau/fin_de_niveau", FMOD.EVENT_MODE.DEFAULT, ref endLevel);
        result = eventgroup.getEvent("feedbacks/teleportation", FMOD.EVENT_MODE.DEFAULT, ref teleportation);
        result = eventgroup.getEvent("feedbacks/saut", FMOD.EVENT_MODE.DEFAULT, ref saut);

        result = pitch.getParameter("vitesse_pitch", ref _parameterPitch);
        result = forward.getParameter("tremblements", ref _parameterForward);
        result = rewind.getParameter("tremblements_rewind", ref _parameterRewind);

        // Sets the pitch parameter to 0.5 and starts the pitch event. HandlingActions later writes
        // 0 to 0.25 for rewind and 0.75 to 1 for forward, for trigger values from 0 to 1.
        StartPitch(0.5f);

        result = element1.start();

    }

    public static  void OnDisable()
    {
        
        // Releases the event system; the static references stay assigned, so Start must run again
        // before the other methods are used.
        FMOD.RESULT result = eventsystem.release();
    }

    /// <summary>
    /// Only logs. Execution continues after a failure.
    /// </summary>
    static void ERRCHECK(FMOD.RESULT result)
    {
        if (result != FMOD.RESULT.OK)
        {
            Debug.Log("FMOD error! " + result + " - " + FMOD.Error.String(result));
        }
    }

    public static void Update()
    {
        // Advances FMOD's event system; called from a per-frame Update so that playback and
        // parameter changes take effect.
        eventsystem.update();
        
    }

    public static void StartPitch(float value)
    {
        _parameterPitch.setValue(value);
        pitch.start();
    }

    /// <summary>
    /// A negative value stops the ambience first, and the volume is still set to that same value
    /// afterwards.
    /// </summary>
    public static void DecreaseVolumeElement1(float time)
    {
        if (time < 0)
        {
            element1.stop();
        }

        element1.setVolume(time);
        
    }

    public static void DecreaseVolumeElement2(float time)
    {
        if (time < 0)
        {
            element2.stop();
        }

        element2.setVolume(time);
    }

    public static void StopElement1()
    {
        element1.stop();
    }

    public static void IncreaseVolumeElement2(float time)
    {
        element2.setVolume(time);
    }

    public static void IncreaseVolumeElement3(float time)
    {
        element3.setVolume(time);
    }

    public static void StartElement2()
    {
        element2.start();
    }

    public static void StopElement2()
    {
        element2.stop();
    }

    public static void StartElement3()
    {
        element3.start();
    }

    public static void StopElement3()
    {
        element3.stop();
    }

    /// <summary>
    /// Runs at most one branch per call, because rewind needs rewindPressed above forwardPressed
    /// and forward needs the reverse. Equal values or a zero trigger change nothing.
    /// </summary>
    public static void HandlingActions(float LT,float RT,bool special,float forwardPressed,float rewindPressed)
    {
            if(LT>0 &&  rewindPressed>forwardPressed)
            {

                float pitch = 0.25f;
               
                // Pitch falls as LT grows: LT 0.5 gives 0.25 - 0.125 = 0.125, and LT 1 gives 0.
                pitch -= LT / 4f;
                StartPitch(pitch);

                float pointCompris = 0f;

                // The shake value rises with rewindPressed and stops at 0.72: 1 gives 1 / 2.78 ≈
                // 0.36, and 2 gives ≈ 0.72.
                if(rewindPressed<= 2f)
                {
                    pointCompris = rewindPressed / 2.78f;
                }
                else
                {
                    pointCompris = 0.72f;
                }

                StartRewind(pointCompris);
                
                
            }
            if(RT > 0 && rewindPressed < forwardPressed)
            {

                // Pitch rises with RT from a base of 0.75: RT 0.5 gives 0.875, and RT 1 gives 1.
                float pitch = RT / 4f;
                pitch += 0.75f;
                StartPitch(pitch);
                
                float pointCompris = 0f;

                // Below 1.555 the value grows as forwardPressed / 7.07, so 1 gives ≈ 0.141 and 1.5
                // gives ≈ 0.212. From 1.555 on it is fixed at 0.24.
                if(forwardPressed< 1.555f)
                {
                    pointCompris = forwardPressed / 7.07f;
                }
                else
                {
                    pointCompris = 0.24f;
                }

                StartForward(pointCompris);

                
            }
         

    }

    public static void StartPlay()
    {
        play.start();
    }
    public static void StopPlay()
    {
        play.stop();
    }

    public static void StartPause()
    {
        pause.start();
    }
    public static void StopPause()
    {
        pause.stop();
    }


    public static void StartRewind(float value)
    {
        _parameterRewind.setValue(value);
        rewind.start();
    }

    public static void StopRewind()
    {
        rewind.stop();
    }

    public static void StartForward(float value)
    {
        _parameterForward.setValue(value);
        forward.start();
    }
    /// <summary>
    /// Mutes forward without stopping it; StopForward restores volume 1 so that the next
    /// StartForward can be heard.
    /// </summary>
    public static void SetVolumeForwardToZero()
    {
        forward.setVolume(0);
    }

    public static void StopForward()
    {
        forward.stop();
        forward.setVolume(1);
    }

    public static void StartInterrupteur()
    {
        interrupteur.start();
    }

    public static void StartRespawn()
    {
        respawn.start();
    }

    public static void StartEndLevel()
    {
       endLevel.start();
    }

    public static void StopEndLevel()
    {
        endLevel.stop();
    }

    public static void StartTeleportation()
    {
        teleportation.start();
    }

    public static void StartSaut()
    {
        saut.start();
    }

    public static void StartPlatformeLaterale()
    {

    }

    public static void StopPlateformeLaterale()
    {

    }
    
}
