using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Privador.UI
{
    /// <summary>
    /// Announcements ("Round 1", "FIGHT!", "YOU WON", "LEVEL UP"...) on levelUpText, logged as
    /// they show, and number tickers for coin texts.
    /// </summary>
    public class Gratification : SingleTon<Gratification>
    {
        public Text levelUpText;

        /// <summary>
        /// Shows the text for duration seconds (scaled time), then clears it unless a later text
        /// has replaced it.
        /// </summary>
        public IEnumerator LevelUpText(string message, float duration = 1f)
        {
            if (!string.IsNullOrEmpty(message))
                Debug.Log(message);
            levelUpText.text = message;
            yield return new WaitForSeconds(duration);
            if (levelUpText.text == message)
                levelUpText.text = string.Empty;
        }

        /// <summary>
        /// Counts the text from one number to the other by step (not negative) each frame; step 0
        /// jumps to the end.
        /// </summary>
        public IEnumerator ScoreTicker(int from, int to, Text scoreText, int step)
        {
            int value = from;
            while (step > 0 && value != to)
            {
                value = from < to ? Mathf.Min(value + step, to) : Mathf.Max(value - step, to);
                scoreText.text = value.ToString();
                yield return null;
            }
            scoreText.text = to.ToString();
        }
    }
}
