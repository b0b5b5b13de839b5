/*
 * Derives from HSingleton<ViewController>, hides the level-completed view on Start, and forwards
 * ShowLevelSummary calls to it, skipping them when the view is unassigned.
 */
using CalsaLio.Utils;
using CalsaLio.API;
using UnityEngine;

namespace TowerBloxx.Scripts.Views
{
    public class ViewController : HSingleton<ViewController>
    {
        [SerializeField] private LevelCompletedView LevelCompleted;
        
        void Start()
        {
            ShowLevelSummary(false);
        }

        public void ShowLevelSummary(bool show)
        {
            if(LevelCompleted != null)
                LevelCompleted.SetEnabled(show);

        }


    }

}
