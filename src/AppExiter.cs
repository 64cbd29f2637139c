using UnityEngine;

/**
 * Обеспечивает выход из приложения по кнопке.
 **/
public class AppExiter: MonoBehaviour
{



    public AppExiter()
    {
    }

    
    
    public void exitApp()
    {
      // Application.Quit has no effect in the Unity editor. It only closes a built player.
      Application.Quit();
    }

}
