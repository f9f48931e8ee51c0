/*
 * Holds all game audio in static fields so any script can reach it. Start adds one looping
 * AudioSource per music track and one shared effects source to this object, and loads every clip
 * from Resources. Each frame, Update picks target levels for menu and gameplay music from
 * gameplayMusicEnable and passes current and target levels through Utilites.CurveValue3. It then
 * scales them by O_Menu.musicVolume and starts or stops each track around a 0.02 threshold. Focus
 * handling lowers the frame rate and pauses audio when focus is lost, and the static Sound methods
 * rate-limit one-shot effects.
 */
using UnityEngine;

public class O_Audio : MonoBehaviour {

	//-------Music
	public static GameObject M_Camera;
	public static AudioSource musicMenu;
	/// <summary>
	/// This is the track Update actually controls. Start points it at musicGP1 and ChangeGPMusic
	/// reassigns it.
	/// </summary>
	public static AudioSource musicGPReal;
	public static AudioSource musicGP1;
	public static AudioSource musicGP2;
	public static AudioSource musicGP3;
	public static AudioSource musicGP4;

	//-------Sound
	public static AudioSource soundSource; //FX:SOUND

	public static AudioClip menu_go;
	public static AudioClip menu_MC;
	public static AudioClip menu_MM;
	public static AudioClip menu_No;
	public static AudioClip Piets01D;
	public static AudioClip Piets01P;
	public static AudioClip BonusSc;
	public static AudioClip FX_Coff;
	public static AudioClip FX_Coin;
	public static AudioClip Bonus3EN;
	public static AudioClip Bonus4EN;
	public static AudioClip Bonus5EN;
	public static AudioClip Bonus6EN;
	public static AudioClip Dev01_EN;
	public static AudioClip Dev01_P;
	public static AudioClip Dev02_EN;
	public static AudioClip Dev02_P;
	public static AudioClip dev03_P_loop;
	public static AudioClip Dev04_EN;
	public static AudioClip Dev04_P;
	public static AudioClip Dev05_EN;
	public static AudioClip Dev05_P;
	public static AudioClip FX_Blast;
	public static AudioClip FX_CTLC;
	public static AudioClip FX_PNM;
	public static AudioClip FX_TFR;
	public static AudioClip MENU_OV;
	public static AudioClip Piets02D;
	public static AudioClip Piets03D;
	public static AudioClip Piets05D;
	public static AudioClip TimeAlrm;
	public static AudioClip TimeOut;
	public static AudioClip TimeUnFreeze;
	public static AudioClip TimeFreeze;
	public static AudioClip victory;

	/// <summary>
	/// A value of -1 silences both tracks, 1 targets gameplay music, and any other value targets
	/// menu music.
	/// </summary>
	public static int gameplayMusicEnable;
	/// <summary>
	/// Starts at 0, so the first ChangeGPMusic call selects track 1; later calls cycle 1, 2, 3, 4,
	/// 1.
	/// </summary>
	public static int changeGPMusicTip;
	float speed;

	float musicMenuVolume;
	float musicMenuVolumeD;

	float musicGP1Volume;
	float musicGP1VolumeD;

	/// <summary>
	/// Each holds the Time.time of the last playback of an effect. Static floats start at 0, so an
	/// effect's first call plays only once Time.time exceeds that effect's gap.
	/// </summary>
	public static float sound_Bonus5EN_Time;
	public static float sound_Blast_Time;
	public static float sound_Bonus6EN_Time;
	public static float soundBonusScTime;
	public static float soundDestroyIceTime;
	public static float soundDestroyPieceTime;
	public static float SoundDestroyBlock3Time;
	public static float soundEndOfMovingTime;
	public static float soundFlyObjectScoreTime;

	/// <summary>
	/// Start sets this to true, and only FocusFullScreen changes it, in fullscreen on platforms
	/// other than MacAppStore.
	/// </summary>
	public static bool focus;

	void Update () {
		//------------------SOUND
		soundSource.volume=O_Menu.soundVolume;
		
		//------------------MUSIC
		speed=1;
		// Targets are reset every frame, so each stays 0 unless the switch below sets it to 1.
		musicMenuVolumeD=0;
		
		musicGP1VolumeD=0;
		switch (gameplayMusicEnable){
			case -1:
			break;
			case 1:
				musicGP1VolumeD=1;
			break;
			default:
				// Menu music keeps a target of 0 until 0.6 s after Awake.
				if((Time.time-timeHave)>0.6f){
					musicMenuVolumeD=1;
				}
			break;
		}
		Focus();
		musicMenuVolume=Utilites.CurveValue3(musicMenuVolume,musicMenuVolumeD,speed);
		
		// musicGP1Volume governs whichever track musicGPReal points to, not only musicGP1.
		musicGP1Volume=Utilites.CurveValue3(musicGP1Volume,musicGP1VolumeD,speed);
		
		
		
		// Example: musicVolume 0.5 times a factor of 0.03 gives 0.015, which is below 0.02, so the
		// track is stopped.
		volMenu=O_Menu.musicVolume*musicMenuVolume;
		volGP=O_Menu.musicVolume*musicGP1Volume;
		
		
		// Play and Stop are only considered on frames where the volume changed, so a track stopped
		// elsewhere is not restarted while the volume holds steady.
		if(volMenu!=volMenuOLD){
			volMenuOLD=volMenu;
			if(volMenu<0.02f){
				if(musicMenu.isPlaying){
					musicMenu.Stop();
				}
			}else{
				if(!musicMenu.isPlaying){
					musicMenu.Play();
				}
			}
		}
		// At exactly 0.02 the track is playing but keeps its previous volume, because this
		// comparison is strict.
		if(volMenu>0.02f){
			musicMenu.volume=volMenu;
		}

		if(volGP!=volGPOLD){
			volGPOLD=volGP;
			if(volGP<0.02f){
				if(musicGPReal.isPlaying){
					musicGPReal.Stop();
				}
			}else{
				if(!musicGPReal.isPlaying){
					musicGPReal.Play();
				}
			}
		}
		if(volGP>0.02f){
			musicGPReal.volume=volGP;
		}
		musicGPReal.volume=volGP;
	}

	/// <summary>
	/// With focus, the target frame rate is 600 and audio keeps running in the background. Without
	/// focus, nothing changes while O_Menu.menuLevel is above 80; otherwise the frame rate drops to
	/// 10 and all audio pauses.
	/// </summary>
	void Focus(){
		FocusFullScreen();
		if(focus){
			Application.targetFrameRate=600;
			Application.runInBackground=true;
			AudioListener.pause=false;
		}else{
			if(O_Menu.menuLevel>80){
				if(O_Menu.menuLevel2==91 && Time.time-O_M_Console.gamePause>0.8){
				}
			}else{
				Application.targetFrameRate=10;
				AudioListener.pause=true;
				Application.runInBackground=false;
			}
		}
	}
		
	
	void OnApplicationFocus(bool state){
	}

	//------------------ IOS LOST FOCUS
	public static void OnIOSFocus(){
		// Acts only when O_Menu.menuLevel is 100, then runs the pause routines and opens the pause
		// menu.
		if(O_Menu.menuLevel==100){
			O_M_GamePause.U_M_GamePause();
			UMenu.MenuOb (null,O_Menu.M_GamePause,"Down",91);
			O_M_Console.D_CursorMagicDevices();
		}
		
	}

	//-------WINDOWS FULLSCREEN
	float frameCountTime;

	/// <summary>
	/// OnGUI stamps frameCountTime whenever it runs, so more than 1 s without an OnGUI call counts
	/// as lost focus.
	/// </summary>
	void FocusFullScreen(){
		if(O_Menu.fullScreen && O_Menu.ourPlatform!=O_Menu.PLATFORM.MacAppStore){
			if( Time.time-frameCountTime>1f){
				focus=false;
			}else{
				focus=true;
			}
		}

	}
	
	void OnGUI(){
		frameCountTime=Time.time;
	}
	/// <summary>
	/// Example: a call at t=1.00 plays, a call at 1.10 is dropped, and a call at 1.20 plays.
	/// Dropped calls do not move the timestamp, and the other Sound methods follow the same pattern
	/// with their own gaps.
	/// </summary>
	public static void Sound_Blast(){
		if(Time.time-sound_Blast_Time>0.15f){
			sound_Blast_Time=Time.time;
			soundSource.PlayOneShot(FX_Blast);
		}
	}

	public static void Sound_Bonus6EN(){
		if(Time.time-sound_Bonus6EN_Time>0.15f){
			sound_Bonus6EN_Time=Time.time;
			soundSource.PlayOneShot(Bonus6EN);
		}
	}

	public static void Sound_Bonus5EN(){
		if(Time.time-sound_Bonus5EN_Time>0.15f){
			sound_Bonus5EN_Time=Time.time;
			soundSource.PlayOneShot(Bonus5EN);
		}
	}

	public static void SoundDestroyIce(){
		if(Time.time-soundDestroyIceTime>0.08f){
			soundDestroyIceTime=Time.time;
			soundSource.PlayOneShot(Piets05D);
		}
	}

	public static void SoundFlyObjectScore(){
		if(Time.time-soundFlyObjectScoreTime>0.15f){
			soundFlyObjectScoreTime=Time.time;
			soundSource.PlayOneShot(FX_Coin);
		}
	}
	
	public static void SoundBonusSc(){
		if(Time.time-soundBonusScTime>0.2f){
			soundBonusScTime=Time.time;
			soundSource.PlayOneShot(BonusSc);
		}
	}
	public static void SoundEndOfMoving(){
		if(Time.time-soundEndOfMovingTime>0.1f){
			soundEndOfMovingTime=Time.time;
			soundSource.PlayOneShot(Piets01P);
		}
	}
	public static void SoundDestroyPiece(){
		if(Time.time-soundDestroyPieceTime>0.1f){
			soundDestroyPieceTime=Time.time;
			soundSource.PlayOneShot(Piets01D);
		}
	}
	
	public static void SoundDestroyBlock3(){
		if(Time.time-SoundDestroyBlock3Time>0.1f){
			SoundDestroyBlock3Time=Time.time;
			soundSource.PlayOneShot(Piets03D);
		}
	}

	/// <summary>
	/// Stops all four tracks, advances the index, wrapping from 4 back to 1, and plays the chosen
	/// track at once. After that, Update governs its volume through musicGP1Volume.
	/// </summary>
	public static void ChangeGPMusic(){
		musicGP1.Stop();
		musicGP2.Stop();
		musicGP3.Stop();
		musicGP4.Stop();
		
		changeGPMusicTip++;
		if(changeGPMusicTip>4){
			changeGPMusicTip=1;
		}
		switch(changeGPMusicTip){
			case 2:
				musicGPReal=musicGP2;
			break;
			case 3:
				musicGPReal=musicGP3;
			break;
			case 4:
				musicGPReal=musicGP4;
			break;
			default:
				musicGPReal=musicGP1;
			break;
		}
		
		musicGPReal.Play();
	}

	void Start ()
	{

		M_Camera=this.gameObject;
		focus=true;
		musicMenu=L_Music("menu",1);
		musicGP1=L_Music("gp1",0);
		musicGP2=L_Music("gp2",0);
		musicGP3=L_Music("gp3",0);
		musicGP4=L_Music("gp4",0);
		
		musicGPReal=musicGP1;

		soundSource=M_Camera.AddComponent<AudioSource>();
		
		menu_go=Resources.Load("Audio/Sound/menu_go") as AudioClip;
		menu_MC=Resources.Load("Audio/Sound/menu_MC") as AudioClip;
		menu_MM=Resources.Load("Audio/Sound/menu_MM") as AudioClip;
		menu_No=Resources.Load("Audio/Sound/No") as AudioClip;
		Piets01D=Resources.Load("Audio/Sound/Piets01D") as AudioClip;
		Piets01P=Resources.Load("Audio/Sound/Piets01P") as AudioClip;
		BonusSc=Resources.Load("Audio/Sound/BonusSc") as AudioClip;
		FX_Coff=Resources.Load("Audio/Sound/FX_Coff") as AudioClip;
		FX_Coin=Resources.Load("Audio/Sound/FX_Coin") as AudioClip;
		Bonus3EN=Resources.Load("Audio/Sound/Bonus3EN") as AudioClip;
		Bonus4EN=Resources.Load("Audio/Sound/Bonus4EN") as AudioClip;
		Bonus5EN=Resources.Load("Audio/Sound/Bonus5EN") as AudioClip;
		Bonus6EN=Resources.Load("Audio/Sound/Bonus6EN") as AudioClip;
		Dev01_EN=Resources.Load("Audio/Sound/Dev01_EN") as AudioClip;
		Dev01_P=Resources.Load("Audio/Sound/Dev01_P") as AudioClip;
		Dev02_EN=Resources.Load("Audio/Sound/Dev02_EN") as AudioClip;
		Dev02_P=Resources.Load("Audio/Sound/Dev02_P") as AudioClip;
		dev03_P_loop=Resources.Load("Audio/Sound/dev03_P_loop") as AudioClip;
		Dev04_EN=Resources.Load("Audio/Sound/Dev04_EN") as AudioClip;
		Dev04_P=Resources.Load("Audio/Sound/Dev04_P") as AudioClip;
		Dev05_EN=Resources.Load("Audio/Sound/Dev05_EN") as AudioClip;
		Dev05_P=Resources.Load("Audio/Sound/Dev05_P") as AudioClip;
		FX_Blast=Resources.Load("Audio/Sound/FX_Blast") as AudioClip;
		FX_CTLC=Resources.Load("Audio/Sound/FX_CTLC") as AudioClip;
		FX_PNM=Resources.Load("Audio/Sound/FX_PNM") as AudioClip;
		FX_TFR=Resources.Load("Audio/Sound/FX_TFR") as AudioClip;
		MENU_OV=Resources.Load("Audio/Sound/MENU_OV") as AudioClip;
		Piets02D=Resources.Load("Audio/Sound/Piets02D") as AudioClip;
		Piets03D=Resources.Load("Audio/Sound/Piets03D") as AudioClip;
		Piets05D=Resources.Load("Audio/Sound/Piets05D") as AudioClip;
		TimeAlrm=Resources.Load("Audio/Sound/TimeAlrm") as AudioClip;
		TimeOut=Resources.Load("Audio/Sound/TimeOut") as AudioClip;
		TimeFreeze=Resources.Load("Audio/Sound/TimeFreeze") as AudioClip;
		TimeUnFreeze=Resources.Load("Audio/Sound/TimeUnFreeze") as AudioClip;
		victory=Resources.Load("Audio/Sound/victory") as AudioClip;
	}
	
	/// <summary>
	/// Requires M_Camera to be set, which is why Start assigns it before the first call. Each
	/// source starts looping at volume 0, so Update decides when it becomes audible.
	/// </summary>
	AudioSource L_Music(string name,float volume){
		AudioSource audioSource=M_Camera.AddComponent<AudioSource>();

		audioSource.clip=Resources.Load("Audio/Music/"+name) as AudioClip;
		audioSource.loop=true;
		audioSource.volume=0;

		return audioSource;
	}
	
	float timeHave;
	
	/// <summary>
	/// Awake runs before Start and Update, so timeHave is the reference point for the 0.6 s menu
	/// music delay.
	/// </summary>
	void Awake(){
		timeHave=Time.time;
	}

	//------------ VOLUMES
	float volMenu;
	/// <summary>
	/// Holds the last volume Update acted on, so Play and Stop are called only when the volume
	/// changes.
	/// </summary>
	float volMenuOLD;

	float volGP;
	float volGPOLD;
}
