/*
 * Shows one of two win panels, woman or man, each with a root object and a reward text, and plays
 * its sounds through the SoundPlayer. Showing a panel makes it the current one and stops the
 * great-prize sounds. Reward and Close act only on the current panel, and only while its root is
 * active.
 */
namespace EvbeVia.TorveRo.UI {
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class YouWin : MonoBehaviour {
        [Serializable]
        public class References {
            public GameObject root;
            public Text rewardText;
		}

		[SerializeField] References woman;
        [SerializeField] References man;
        [SerializeField] SoundPlayer soundPlayer;

        References currentReferences;

        const string SOUND_WOMAN_START = "youwin-woman-start";
        const string SOUND_MAN_START = "youwin-man-start";
        const string SOUND_MAN_LOOP = "youwin-man-loop";

        public bool Opened => currentReferences != null && currentReferences.root.activeSelf;

        public int Reward {
            set {
                if (Opened) {
                    currentReferences.rewardText.text = value.ToString();
                }
            }
		}

        public void ShowWoman() {
            Show(woman);
            StopGreatPrizeSound();
            soundPlayer.PlayOneShot(SOUND_WOMAN_START, null);
		}

        public void ShowMan() {
            Show(man);
            StopGreatPrizeSound();
            // The loop starts from the start sound's callback only if the panel is still open, so
            // a Close during the start sound means the loop never starts.
            soundPlayer.PlayOneShot(SOUND_MAN_START, () => {
                if (Opened) {
                    soundPlayer.PlayLoop(SOUND_MAN_LOOP);
                }
            });
		}

        void StopGreatPrizeSound() {
            soundPlayer.StopOneShot("greatPrize-start");
            soundPlayer.StopLoop("greatPrize-loop");
		}

        public void Close() {
            if (!Opened) return;

            currentReferences.root.SetActive(false);

            // Any current panel other than the woman panel is handled as the man panel, so both
            // its start sound and its loop are stopped.
            if (currentReferences == woman) {
                soundPlayer.StopOneShot(SOUND_WOMAN_START);
			}
            else {
                soundPlayer.StopOneShot(SOUND_MAN_START);
                soundPlayer.StopLoop(SOUND_MAN_LOOP);
			}
		}

        void Show(References references) {
            this.currentReferences = references;
            this.currentReferences.root.SetActive(true);
		}
	}
}
