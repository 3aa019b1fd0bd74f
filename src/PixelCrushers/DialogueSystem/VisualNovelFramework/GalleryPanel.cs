using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement; 
using System.Collections.Generic;
using PixelCrushers.DialogueSystem;
using System.Collections;

namespace PixelCrushers.DialogueSystem.VisualNovelFramework
{

    /// <summary>
    /// Gallery panel. It will instantiate a viewer prefab for each gallery. If a gallery 
    /// is unlocked, it shows the gallery's image and enables the Show and Replay buttons.
    /// Otherwise it disables both buttons.
    ///
    /// </summary>
    public class GalleryPanel : PixelCrushers.UIPanel
    {
        public GridLayoutGroup LayoutGroup;
        public GameObject template;
        private List<GameObject> instantiatedObjects = new List<GameObject>();

        // Imagen 
        public GameObject imageViewerPanel; // Panel mostrando
        public Image imageViewer; // Imagen mostrada
        public Button nextButton; 
        public Button prevButton;
        public Button closeButton;

        private int currentImageIndex;
        private List<Sprite> currentGalleryImages;

        private string pendingCommand;

        private void Awake()
        {
            template.SetActive(false);
            imageViewerPanel.SetActive(false);
        }

        private void Start()
        {
            // Suscribirse al evento de carga de escena
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        /// <summary>
        /// Starts the stored replay conversation whenever a scene named "Gameplay" loads, including
        /// loads not triggered by a replay button.
        /// </summary>
        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (scene.name == "Gameplay")
            {
                StartCoroutine(StartConversationAfterSceneLoad(pendingCommand));
            }
        }

        /// <summary>
        /// Rebuilds every viewer each time the panel is shown so lock state reflects unlocks made
        /// since the last time.
        /// </summary>
        protected override void OnEnable()
        {
            // Destroy instantiated objects:
            foreach (var instantiatedObject in instantiatedObjects)
            {
                Destroy(instantiatedObject);
            }
            instantiatedObjects.Clear();

            // Recrear los viewers en la galería
            foreach (var gallery in Galleries.instance.galleries)
            {
                // The template is deactivated in Awake, so each copy must be activated here.
                var viewer = Instantiate(template);
                instantiatedObjects.Add(viewer);
                viewer.SetActive(true);
                // Passing false keeps the prefab's local layout instead of its world position
                // under the grid.
                viewer.transform.SetParent(LayoutGroup.transform, false);
                viewer.name = gallery.name;

                var localizedName = DialogueManager.GetLocalizedText(gallery.name);

                // Button order comes from the template hierarchy: the first is Show, the second is
                // Replay.
                var buttons = viewer.GetComponentsInChildren<Button>();
                if (gallery.IsUnlocked())
                {
                    // Configurar la imagen de la galería
                    var imageComponent = viewer.GetComponentInChildren<Image>();


                    imageComponent.sprite = gallery.image; 

                    // Configurar los botones
                    if (buttons.Length >= 2)
                    {
                        // Configurar el botón de mostrar imágenes
                        var showButton = buttons[0];
                        if (showButton != null)
                        {
                            if (!showButton.interactable)
                            {
                                showButton.interactable = true;
                            }

                            var currentGallery = gallery; // Para evitar cierres inmutables en la lambda
                            // Listeners are cleared first so reused buttons never fire an earlier
                            // gallery's action.
                            showButton.onClick.RemoveAllListeners();
                            showButton.onClick.AddListener(() => OpenImageViewer(currentGallery.images));
                        }

                        // Configurar el botón de repetir conversación
                        var replayButton = buttons[1];
                        if (replayButton != null)
                        {
                            if (!replayButton.interactable)
                            {
                                replayButton.interactable = true;
                            }

                            var currentGallery = gallery; // Para evitar cierres inmutables en la lambda
                            replayButton.onClick.RemoveAllListeners();
                            replayButton.onClick.AddListener(() =>
                            {
                                // The command must outlive this scene load; OnSceneLoaded passes
                                // it on once "Gameplay" is loaded.
                                pendingCommand = currentGallery.replayCommand; // Guardar el comando de diálogo
                                SceneManager.LoadScene("Gameplay"); // Cambiar a la escena Gameplay
                            });
                        }
                    }
                    else
                    {
                        Debug.LogError("No se encontraron suficientes botones en el template instanciado.");
                    }
                }
                else
                {

                    // Deshabilitar los botones si no está desbloqueada
                    var showButton = buttons[0];
                    var replayButton = buttons[1];
                    showButton.interactable = false;
                    replayButton.interactable = false;
                }
            }
        }

        private IEnumerator StartConversationAfterSceneLoad(string command)
        {
            // Waits one frame after the scene loads before starting the conversation.
            yield return null; // Espera un frame para asegurarse de que los sistemas de diálogo están listos

            if (!string.IsNullOrEmpty(command))
            {
                // The stored replay command is used as the conversation title.
                DialogueManager.StartConversation(command);
            }
            else
            {
                Debug.LogWarning("El comando para iniciar la conversación está vacío.");
            }

            gameObject.SetActive(false); // Cerrar el panel de la galería
        }

 
        /// <summary>
        /// Empty or null image lists leave the viewer closed; otherwise browsing starts at the
        /// first image.
        /// </summary>
        private void OpenImageViewer(List<Sprite> galleryImages)
        {
            if (galleryImages == null || galleryImages.Count == 0) return;
            currentGalleryImages = galleryImages;
            currentImageIndex = 0;

            imageViewer.sprite = currentGalleryImages[currentImageIndex];
            imageViewerPanel.SetActive(true);

            // Configurar botones de navegación
            nextButton.onClick.RemoveAllListeners();
            nextButton.onClick.AddListener(NextImage);

            prevButton.onClick.RemoveAllListeners();
            prevButton.onClick.AddListener(PreviousImage);

            // Configurar botón de cierre
            closeButton.onClick.RemoveAllListeners();
            closeButton.onClick.AddListener(CloseImageViewer);
        }

        private void NextImage()
        {
            if (currentGalleryImages == null || currentGalleryImages.Count == 0) return;
            // Wraps to the start: with 3 images, index 2 goes to 0.
            currentImageIndex = (currentImageIndex + 1) % currentGalleryImages.Count;
            imageViewer.sprite = currentGalleryImages[currentImageIndex];
        }

        private void PreviousImage()
        {
            if (currentGalleryImages == null || currentGalleryImages.Count == 0) return;
            // Adding Count keeps the value non-negative before the modulo: with 3 images, index 0
            // becomes (0 - 1 + 3) % 3 = 2.
            currentImageIndex = (currentImageIndex - 1 + currentGalleryImages.Count) % currentGalleryImages.Count;
            imageViewer.sprite = currentGalleryImages[currentImageIndex];
        }

        private void CloseImageViewer()
        {
            imageViewerPanel.SetActive(false);
        }



    }
}
