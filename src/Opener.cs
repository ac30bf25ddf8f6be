/*
 * Toggles one UI panel built from a prefab under the scene's first Canvas. The open panel is held
 * in a static field shared by every Opener, so only one panel exists at a time, and clicking any
 * Opener while one is open closes it. The first Button in the panel is wired to close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Opener : MonoBehaviour
{
    public GameObject groupPrefab;
    /// <summary>
    /// Static, so every Opener shares it; null means no panel is open.
    /// </summary>
    private static GameObject currentInstance;
    Sounds sounds;

    private void Start()
    {
     sounds = FindObjectOfType<Sounds>();   
    }
    private void OnMouseDown()
    {
        if (currentInstance == null)
        {
            Canvas canvas = FindObjectOfType<Canvas>();
            if (canvas != null)
            {
                sounds.PlaySound(1);
                currentInstance = Instantiate(groupPrefab, canvas.transform);
                currentInstance.transform.localPosition = Vector3.zero;

                Button closeButton = currentInstance.GetComponentInChildren<Button>();
                if (closeButton != null)
                {
                    // Обеспечиваем закрытие только текущего экземпляра
                    closeButton.onClick.AddListener(CloseCurrentInstance);
                }
                else
                {
                    Debug.LogError("Button component not found in the UI prefab.");
                }
            }
            else
            {
                Debug.LogError("Canvas not found in the scene.");
            }
        }
        else
        {
            CloseCurrentInstance();
        }
    }

    public static void CloseCurrentInstance()
    {
        if (currentInstance != null)
        {
            Destroy(currentInstance);
            currentInstance = null;
        }
    }

    /// <summary>
    /// If a panel is still open when this Opener is destroyed, its button gets one more listener
    /// that closes the panel and plays sound 4.
    /// </summary>
    private void OnDestroy()
    {
        if (currentInstance != null)
        {
            Button closeButton = currentInstance.GetComponentInChildren<Button>();
            if (closeButton != null)
            {
                closeButton.onClick.AddListener(() =>
                {
                    Destroy(currentInstance);
                    currentInstance = null;
                    sounds.PlaySound(4);
                });
            }
        }
    }
}
