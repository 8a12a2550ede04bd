using UnityEngine;

/// <summary>
/// Audio manager.
/// </summary>
public class AudioManager : MonoBehaviour {
  // Singleton instance.
  private static AudioManager instance;

  // Private members
  private AudioSource audioSource;

  public static AudioManager Instance
  {
    get
    {
      // Unity's bool check also treats a destroyed instance as missing, so it is looked up again.
      if (!instance)
      {
        instance = FindObjectOfType<AudioManager>();
      }
      return instance;
    }
  }
  
  // Awake.
  private void Awake() {
    audioSource = GetComponent<AudioSource>();
  }
  

  /// <summary>
  /// Play the specified AudioClip clip.
  /// </summary>
  public void Play(AudioClip clip)
  {
      // PlayOneShot overlaps clips without changing the source's assigned clip.
      this.audioSource.PlayOneShot(clip);
  }
}
