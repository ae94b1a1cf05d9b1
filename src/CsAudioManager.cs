using UnityEngine;

/// <summary>
/// Plays the game's sounds, voice lines and music, each its own clip through the manager's audio
/// source; once backgroundAudioOn is set, the background source plays the storm's sound.
/// </summary>
public class CsAudioManager : MonoBehaviour {

	public	AudioSource	audio;
	public	AudioSource	backgroundAudio;
	public	bool		backgroundAudioOn;

	public	AudioClip	explosion, smallExplosion, theDamIsBreaking, weCantTakeMuchMore, timeToHeadBack, weAreLowOnFuel, engineDown, pullUpPullUp, mayday, maydayMaydayMayday, criticalDescend, engineBackOn, casualtyOnboard, letsGo, winMusic, loseMusic;

	// Update is called once per frame
	void Update ()
	{
		if (backgroundAudioOn && !backgroundAudio.isPlaying)
		{
			backgroundAudio.Play();
		}
	}

	public	void	Explosion()				{ Play(explosion); }
	public	void	SmallExplosion()		{ Play(smallExplosion); }
	public	void	TheDamIsBreaking()		{ Play(theDamIsBreaking); }
	public	void	WeCantTakeMuchMore()	{ Play(weCantTakeMuchMore); }
	public	void	TimeToHeadBack()		{ Play(timeToHeadBack); }
	public	void	WeAreLowOnFuel()		{ Play(weAreLowOnFuel); }
	public	void	EngineDown()			{ Play(engineDown); }
	public	void	PullUpPullUp()			{ Play(pullUpPullUp); }
	public	void	Mayday()				{ Play(mayday); }
	public	void	MaydayMaydayMayday()	{ Play(maydayMaydayMayday); }
	public	void	CriticalDescend()		{ Play(criticalDescend); }
	public	void	EngineBackOn()			{ Play(engineBackOn); }
	public	void	CasualtyOnboard()		{ Play(casualtyOnboard); }
	public	void	LetsGo()				{ Play(letsGo); }
	public	void	WinMusic()				{ Play(winMusic); }
	public	void	LoseMusic()				{ Play(loseMusic); }

	void	Play(AudioClip clip)
	{
		audio.clip = clip;
		audio.Play();
	}
}
