/*
 * Shows and hides the level map (planet, background and decorations) and runs the level-complete
 * sequence that ends one game world and starts the next. Awake publishes the instance through a
 * static field, which World checks. ShowLevelCompleteAnimation builds the map tower from the level
 * score. If the builder reports ready, it destroys the world, sweeps the camera from the tower top
 * down to 0 and rotates the planet, then asks HApi for a new level whose callback sets the world
 * up again. HideMap plays the transition into gameplay and deactivates the map half a second
 * later.
 */
using UnityEngine;
using DG.Tweening;
using TowerBloxx.Scripts.Utils;
using CalsaLio.API;
using TowerBloxx.Scripts.Controllers;
using TowerBloxx.Scripts.UI;
using TowerBloxx.Scripts.Gameplay;

namespace TowerBloxx.Scripts.Map
{
    public class MapController : MonoBehaviour
    {
        public static MapController Instance;

        [SerializeField]
        private GameObject planet;

        [SerializeField]
        private GameObject background;

        [SerializeField]
        private Color backgroundColor;

        [SerializeField]
        private GameObject tower;

        [SerializeField]
        private World world;

        [SerializeField]
        private TowerBuilder towerBuilder;

        [SerializeField]
        private SpriteRenderer blackBox;

        [SerializeField]
        private GameObject misc;

        [SerializeField]
        private GameObject worldUI;

        [SerializeField]
        private GameObject fireworks;

        private Camera mainCamera;

        void Awake()
        {
            // Assigned here only, so the last MapController to awaken is the one other code
            // reaches.
            Instance = this;
        }

        void Start()
        {
            if (LevelController.Instance.Config.IsLevelsEnabled)
            {
                ShowMap();
            }
        }

        public void ShowMap()
        {
            gameObject.SetActive(true);
            background.SetActive(true);
            planet.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo);
            // mainCamera is assigned only here, so HideMap depends on ShowMap having run first.
            mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
            mainCamera.orthographicSize = 5f;
            mainCamera.backgroundColor = backgroundColor;
            misc.SetActive(true);
            worldUI.SetActive(false);

            if (fireworks)
            {
                fireworks.SetActive(false);
            }
        }

        public void ShowLevelCompleteAnimation()
        {
            ShowMap();
            misc.SetActive(false);
            // The builder gets the level score minus one, read before Score.Reset clears it.
            towerBuilder.Build(Score.Instance.CurrentLevelScore - 1);
            Score.Instance.Reset();

            if (fireworks)
            {
                fireworks.SetActive(true);
            }

            if (towerBuilder.IsReady())
            {
                Score.Instance.Setup(0);
                world.DestroyWorld();
                // The camera jumps to the built tower's top instantly, then, after 0.5 s, eases
                // down to y 0 over 3 s. The planet turn starts after a 3 s delay and takes 2 s.
                mainCamera.transform.DOMoveY(towerBuilder.GetTopPosition(), 0f);
                float duration = 3f;
                mainCamera.transform.DOMoveY(0, duration).SetDelay(0.5f).SetEase(Ease.InOutExpo);
                planet.transform.DORotate(new Vector3(0, 0, 90f), 2).SetDelay(duration).SetEase(Ease.InOutBack).onComplete += () => {
                    HApi.Gameplay.NewLevel(() => world.SetupWorld());
                };
                // Reset runs immediately, not after the tweens.
                towerBuilder.Reset();
            }
        }

        public void HideMap()
        {
            if (fireworks)
            {
                fireworks.SetActive(false);
            }

            worldUI.SetActive(true);
            background.SetActive(false);
            // The black box fades to opaque over 0.2 s and back to clear from 0.2 s. Meanwhile the
            // camera zooms to size 2 and then overshoots back out to 5.
            blackBox.DOFade(1f, 0.2f);
            blackBox.DOFade(0, 0.2f).SetDelay(0.2f);
            misc.SetActive(false);
            mainCamera.DOOrthoSize(2f, 0.3f).SetEase(Ease.OutCirc);
            mainCamera.DOOrthoSize(5f, 0.4f).SetDelay(0.3f).SetEase(Ease.OutBack);
            planet.transform.DOScale(Vector3.zero, 0.4f).SetEase(Ease.InBack);
            // Runs after the 0.4 s planet shrink, resetting the planet's rotation and deactivating
            // the map object.
            Invoke(nameof(DisableMap), 0.5f);
        }

        private void DisableMap()
        {
            planet.transform.DORotate(Vector3.zero, 0);
            gameObject.SetActive(false);
        }
    }
}
