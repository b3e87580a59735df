/*
 * Holds a designer-assigned list of obstacle group objects and a private list of groups, with
 * empty Start and Update hooks.
 */
using UnityEngine;
using System.Collections.Generic;
using Models;

namespace Challenge.Panels
{
    public class ChallengePanel : MonoBehaviour
    {
        public List<GameObject> originalObstacleGroups;
        private List<GameObject> obstacleGroups = new List<GameObject>();

        #region Unity lifecycle

        void Start()
        {
            
        }
        void Update()
        {
        }

        #endregion
    }
}
