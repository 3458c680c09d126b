/*
 * Lets any code play one of seven sounds through static methods by copying the serialized
 * AudioSources into static fields. The copy happens only in Update, so a Play call before this
 * component's first Update finds a null field and throws. With several instances, the one that
 * updates last supplies the sources.
 */
using UnityEngine;

public class SoundPlayerScript : MonoBehaviour
{
	[SerializeField] private AudioSource confirm;
	[SerializeField] private AudioSource back;
	[SerializeField] private AudioSource fail;
	[SerializeField] private AudioSource attack;
	[SerializeField] private AudioSource damaged;
	[SerializeField] private AudioSource valChange;
	[SerializeField] private AudioSource move;

	private static AudioSource confirmStat;
	private static AudioSource backStat;
	private static AudioSource failStat;
	private static AudioSource attackStat;
	private static AudioSource damagedStat;
	private static AudioSource valChangeStat;
	private static AudioSource moveStat;


	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		// Copied every frame, so a source reassigned at runtime is used from the next frame on.
		confirmStat = confirm;
		valChangeStat = valChange;
		damagedStat = damaged;
		attackStat = attack;
		backStat = back;
		failStat = fail;
		moveStat = move;
    }

	public static void PlayConfirmSound()
	{
		confirmStat.Play();
	}

	public static void PlayValChangeSound()
	{
		valChangeStat.Play();
	}

	public static void PlayDamagedSound()
	{
		damagedStat.Play();
	}

	public static void PlayAttackSound()
	{
		attackStat.Play();
	}

	public static void PlayBackSound()
	{
		backStat.Play();
	}

	public static void PlayFailSound()
	{
		failStat.Play();
	}

	public static void PlayMoveSound()
	{
		moveStat.Play();
	}
}
