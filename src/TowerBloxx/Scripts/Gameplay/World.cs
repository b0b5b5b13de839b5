/*
 * Builds and tears down one play session. SetupWorld resets the camera, hides the map and shows
 * the level label. It then instantiates the arm, tower, foundation, camera-attached stabilizers,
 * environment and progress bar, and initializes stage, level and score. DestroyWorld destroys
 * those objects and nulls the shared OnBlockFall, OnStageChange and OnGameContinue events. A
 * static flag makes repeated calls to either method do nothing and is shared by every World
 * instance. With levels disabled, Start builds the world immediately; otherwise it shows the start
 * view, map and stars, and MapController later calls SetupWorld after a completed level.
 */
using DG.Tweening;
using CalsaLio.API;
using TMPro;
using TowerBloxx.Scripts.Controllers;
using TowerBloxx.Scripts.Map;
using TowerBloxx.Scripts.UI;
using TowerBloxx.Scripts.Utils;
using UnityEngine;

namespace TowerBloxx.Scripts.Gameplay
{
    public class World : MonoBehaviour
    {
        [SerializeField]
        private GameObject ui;
        [SerializeField]
        private GameObject armPrefab;
        [SerializeField]
        private GameObject towerPrefab;
        [SerializeField]
        private GameObject fundamentsPrefab;
        [SerializeField]
        private GameObject stabilizersPrefab;
        [SerializeField]
        private GameObject envPrefab;
        [SerializeField]
        private GameObject progressBarPrefab;
        [SerializeField]
        private GameObject newArmPrefab;
        [SerializeField]
        private TextMeshProUGUI levelText;
        [SerializeField]
        private GameObject mapController;
        [SerializeField]
        private GameObject startView;
        [SerializeField]
        private GameObject stars;

        private GameObject arm;
        private GameObject tower;
        private GameObject fundaments;
        private GameObject stabilizers;
        private GameObject env;
        private GameObject progressBar;
        /// <summary>
        /// Static, so it stays set across World instances and prevents a second build while a world
        /// already exists.
        /// </summary>
        private static bool isWorldCreated = false;

        private void Start()
        {
            if (!LevelController.Instance.Config.IsLevelsEnabled)
            {
                SetupWorld();
            }
            else
            {
                startView.SetActive(true);
                mapController.SetActive(true);
                stars.SetActive(true);
            }
        }

        public void SetupWorld()
        {
            if (!isWorldCreated)
            {
                var camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
                // A zero-duration tween immediately returns the camera to the origin at z -10,
                // undoing the map sequence's camera movement.
                camera.transform.DOMove(new Vector3(0, 0, -10), 0);
                camera.orthographicSize = 5f;

                if (MapController.Instance)
                {
                    MapController.Instance.HideMap();
                }

                // levelText is optional; the label appears only in level mode and shows the saved
                // level index.
                if (LevelController.Instance.Config.IsLevelsEnabled && levelText)
                {
                    var gameSave = HApi.Gameplay.GetCustomSave<CustomSave>();
                    levelText.gameObject.SetActive(true);
                    levelText.text = "Level " + gameSave.CurrentLevelIndex;
                }

                arm = Instantiate(newArmPrefab, transform);
                tower = Instantiate(towerPrefab, transform);
                fundaments = Instantiate(fundamentsPrefab, transform);
                stabilizers = Instantiate(stabilizersPrefab, camera.transform);
                camera.gameObject.GetComponent<CameraController>().Setup();

                // The stage is set to 0 before the environment is instantiated below, whose Start
                // applies the current stage.
                LevelController.Instance.SetStage(0);
                LevelController.Instance.Setup();

                // Score is based at the freshly created tower's y position.
                Score.Instance.Setup(tower.transform.position.y);

                env = Instantiate(envPrefab, transform);

                progressBar = Instantiate(progressBarPrefab, GameObject.FindGameObjectWithTag("Canvas").transform);

                isWorldCreated = true;
            }
        }

        public void DestroyWorld()
        {
            if (isWorldCreated)
            {
                Destroy(arm);
                Destroy(tower);
                Destroy(fundaments);
                Destroy(stabilizers);
                Destroy(env);
                Destroy(progressBar);

                // Reset events, in case doesnt changed stage/level
                GameEvents.OnBlockFall = null;
                GameEvents.OnStageChange = null;
                GameEvents.OnGameContinue = null;

                Score.Instance.ResetScoreLines();
                isWorldCreated = false;
            }
        }

        void OnDestroy()
        {
            // Destroying this component also destroys everything it built and clears the static
            // flag.
            DestroyWorld();
        }
    }
}
