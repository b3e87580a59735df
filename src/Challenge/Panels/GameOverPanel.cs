/*
 * Shows the finished run's score and compares it with the best challenge score kept in
 * PlayerPrefs. A higher score is saved as the new best and turns on a new-record sprite. Two
 * button callbacks reload the challenge scene or the title scene.
 */
using Apps;
using UnityEngine;

namespace Challenge.Panels
{
    public class GameOverPanel : MonoBehaviour
    {
        #region Variables

        public UILabel currentScoreValueLabel;
        public UILabel bestScoreValueLabel;
        public UISprite newRecordSprite;

        #endregion

        #region Callbacks

        /// <summary>
        /// NGUI-style callback taking the clicked button; it reloads the challenge scene to restart.
        /// </summary>
        void TryAgainButtonClicked(GameObject button)
        {
            Application.LoadLevel(Scene.Challenge);
        }
        void QuitButtonClicked(GameObject button)
        {
            Application.LoadLevel(Scene.Title);
        }

        #endregion
       
        public void UpdateScore(int currentScore)
        {
            currentScoreValueLabel.text = currentScore.ToString();

            // A missing key gives 0, so the first positive score counts as a record.
            int bestScore = PlayerPrefs.GetInt(PlayerPrefKey.ChallengeBestScore, 0);
            bool newRecord = false;

            // The test is strict: a score equal to the best, such as 40 against 40, is not a
            // record and hides the sprite.
            if(bestScore < currentScore)
            {
                newRecord = true;

                PlayerPrefs.SetInt(PlayerPrefKey.ChallengeBestScore, currentScore);

                newRecordSprite.gameObject.SetActive(true);
            }
            else
            {
                newRecordSprite.gameObject.SetActive(false);
            }

            // Reads the stored value back, so after a record this shows the new score.
            bestScoreValueLabel.text = PlayerPrefs.GetInt(PlayerPrefKey.ChallengeBestScore, 0).ToString();
        }
    }
}
