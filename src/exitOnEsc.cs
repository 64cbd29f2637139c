using UnityEngine;


/**
 * Скрипт используется для открытия окна выхода из игры, если в этот момент нажат Escape.
 * **/ 
public class exitOnEsc : MonoBehaviour
{

    public GameObject exitPanel;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Проверяем, есть ли ещё открытые окна. Выход мы откроем только если не останется открытых окон.
            var closable = GameObject.FindWithTag("escClosable");

            // FindWithTag only sees active objects, so panels that are already hidden don't block
            // the exit panel. The tag must be defined in the project.
            if (closable == null)
            {
                exitPanel.SetActive(true);
            }
        }
    }
}
