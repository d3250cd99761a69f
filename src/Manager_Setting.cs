/*
 * Opens and closes the settings panel. The settings and close buttons set GameIsPaused and swap
 * which of the two is visible. Every frame, Update passes the flag to the panel's animator as
 * "clicked" and either shows the panel content or hides it after a short delay. The quit button
 * calls Application.Quit.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Manager_Setting : MonoBehaviour
{
    private Animator animator;

    /// <summary>
    /// Only drives the panel; nothing here changes Time.timeScale.
    /// </summary>
    public bool GameIsPaused;
    public GameObject PauseMenuUI;
    public GameObject PauseMenuUIContent;
    public Button SettingButton;
    public Button CloseButton;
    public Button QuitApplicationButton;

    private void Start()
    {
        animator = PauseMenuUI.GetComponent<Animator>();
        // The panel starts closed, with its content and the close button hidden.
        CloseButton.gameObject.SetActive(false);
        if (PauseMenuUIContent.activeSelf)
        {
            PauseMenuUIContent.SetActive(false);
        }

        SettingButton.onClick.AddListener(OpenSetting);
        CloseButton.onClick.AddListener(CloseSetting);
        QuitApplicationButton.onClick.AddListener(QuitSetting);
    }

    private void Update()
    {
        if (PauseMenuUI.activeSelf)
        {
            animator.SetBool("clicked", GameIsPaused);
        }
          
        if (!GameIsPaused)
        {
            Resume();
        }
        else
        {
            Pause();
        }
    }

    public void OpenSetting()
    {
        GameIsPaused = true;
        CloseButton.gameObject.SetActive(true);
        SettingButton.gameObject.SetActive(false);
    }

    public void CloseSetting()
    {
        GameIsPaused = false;
        CloseButton.gameObject.SetActive(false);
        SettingButton.gameObject.SetActive(true);
    }

    void Resume()
    {
        if (PauseMenuUIContent.activeSelf)
        {
            // Update calls this every frame while the content is active, so a coroutine may start
            // on several frames before one of them hides it.
            StartCoroutine(ClosePauseMenuUI());
        }
    }

    IEnumerator ClosePauseMenuUI()
    {
        yield return new WaitForSeconds(0.012f);
        PauseMenuUIContent.SetActive(false);
    }

    void Pause()
    {
        if (!PauseMenuUIContent.activeSelf)
        {
            PauseMenuUIContent.SetActive(true);
        }
    }

    public void QuitSetting()
    {
        // Application.Quit has no effect in the Unity editor.
        Application.Quit();
    }
}
