/*
 * Keeps the settings panel's sliders and on/off icons in step with the sound and music volumes. On
 * Start it copies both volumes from the shared profile into MSound, MMusic and the sliders. It
 * then starts menu music on an object named MMusic, if one exists. The toggle methods switch a
 * volume between 0 and 1, while the slider handlers copy the slider's value; each writes the
 * profile, the static volume and the icons.
 */
using UnityEngine;
using UnityEngine.UI;
// Компонент на панели настроек - отображает количество громкостей, устанавливает звук и фоновую музыку
public class SoundSettings : MonoBehaviour
{
    public Slider musicVolume, soundVolume;
    public GameObject soundOn, soundOff, musicOn, musicOff;
	void Start () 
    {
        Init();
        var music = GameObject.Find("MMusic");
        if (music)
        {
            music.audio.clip = Resources.Load<AudioClip>("sounds/menu");
            music.GetComponent<MMusic>().play();
        }
	}
    void Init()
    {
        MSound.volume = MApplication.instance.profile.soundVolume;
        MMusic.volume = MApplication.instance.profile.musicVolume;
        //Установка в значенгия из профайла
        soundVolume.value = MSound.volume;
        musicVolume.value = MMusic.volume;
        //Вкл./выкл. значки фоновой музыки и звуков
        soundOn.SetActive(MSound.volume>0f ? true : false);
        soundOff.SetActive(MSound.volume == 0f ? true : false);
        musicOn.SetActive(MMusic.volume > 0f ? true : false);
        musicOff.SetActive(MMusic.volume == 0f ? true : false);
    }
    public void Sound()
    {
        // Any nonzero volume, even 0.3, toggles to 0; only 0 toggles to full volume 1.
        float value = MSound.volume == 0 ? 1 : 0;
        MApplication.instance.profile.soundVolume = value;
        MSound.volume = value;
        soundVolume.value = MSound.volume;
        soundOn.SetActive(MSound.volume > 0f ? true : false);
        soundOff.SetActive(MSound.volume == 0f ? true : false);
    }
    public void Music()
    {
        float value = MMusic.volume == 0 ? 1 : 0;
        MApplication.instance.profile.musicVolume = value;
        MMusic.volume = value;
        // The slider is moved to match, so it shows the toggled value.
        musicVolume.value = MMusic.volume;
        musicOn.SetActive(MMusic.volume > 0f ? true : false);
        musicOff.SetActive(MMusic.volume == 0f ? true : false);
    }
    public void MusicSlider_OnUpdate()
    {
        // Unlike Music, this handler leaves the slider unchanged, because the value came from it.
        float value = musicVolume.value;
        MApplication.instance.profile.musicVolume = value;
        MMusic.volume = value;
        musicOn.SetActive(MMusic.volume > 0f ? true : false);
        musicOff.SetActive(MMusic.volume == 0f ? true : false);
    }
    public void SoundSlider_OnUpdate()
    {
        float value = soundVolume.value;
        MApplication.instance.profile.soundVolume = value;
        MSound.volume = value;
        soundOn.SetActive(MSound.volume > 0f ? true : false);
        soundOff.SetActive(MSound.volume == 0f ? true : false);
    }
}
