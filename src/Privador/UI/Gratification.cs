using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Privador.UI
{
    /// <summary>
    /// Announcements ("Round 1", "FIGHT!", "YOU WON", "LEVEL UP"...) on its Text child, logged as
    /// they show, and number tickers for coin texts.
    /// </summary>
    public class Gratification : SingleTon<Gratification>
    {
        public Text levelUpText;

        void Awake()
        {
            if (levelUpText == null)
                levelUpText = GetComponentInChildren<Text>(true);
            if (levelUpText != null && levelUpText.gameObject != gameObject)
                levelUpText.gameObject.SetActive(false);
        }

        /// <summary>
        /// Shows the text for duration seconds (scaled time), then hides it unless a later text
        /// has replaced it.
        /// </summary>
        public IEnumerator LevelUpText(string message, float duration = 1f)
        {
            if (!string.IsNullOrEmpty(message))
                Debug.Log(message);
            if (levelUpText != null)
            {
                levelUpText.text = message;
                levelUpText.gameObject.SetActive(true);
            }
            yield return new WaitForSeconds(duration);
            if (levelUpText != null && levelUpText.text == message)
            {
                levelUpText.text = string.Empty;
                if (levelUpText.gameObject != gameObject)
                    levelUpText.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Counts the text from one number to the other by step each frame; step 0 jumps to the end.
        /// </summary>
        public IEnumerator ScoreTicker(int from, int to, Text scoreText, int step)
        {
            int value = from;
            step = Mathf.Abs(step);
            while (step > 0 && value != to)
            {
                value = from < to ? Mathf.Min(value + step, to) : Mathf.Max(value - step, to);
                if (scoreText != null)
                    scoreText.text = value.ToString();
                yield return null;
            }
            if (scoreText != null)
                scoreText.text = to.ToString();
        }
    }
}
