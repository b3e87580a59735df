/*
 * Copies the Score property into the scoreboard label every frame until isGameOver is set; after
 * that the label keeps its last value.
 */
using Apps;
using UnityEngine;

namespace Challenge.Panels
{
    public class HeaderBar : MonoBehaviour
    {
        #region Variables

        public UILabel scoreBoardLabel;

        public bool isGameOver = false;

        #endregion

        #region Properties

        public int Score { get; set; }

        #endregion

        #region Unity lifecycle

        void Update()
        {
            if (!isGameOver)
            {
                scoreBoardLabel.text = Score.ToString();
            }
        }

        #endregion
    }
}
