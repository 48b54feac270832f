/*
 * Applies one of the OptionSetting resolution presets when a button calls HD, HDPlus or FullHD.
 */
namespace MyTools.Option
{
    using UnityEngine;
    
   public class ResolutionChanger:MonoBehaviour
    {
       [SerializeField] OptionSetting _setting;

       public void HD()=> Change(_setting.HD_Width,_setting.HD_Height);
       public void HDPlus()=> Change(_setting.HDPlus_Width,_setting.HDPlus_Height);
       public void FullHD()=> Change(_setting.FullHD_Width,_setting.FullHD_Heigth);

       void Change(int width,int height){
            // If the screen is larger than the preset in both dimensions, the game switches to
            // windowed mode. Otherwise it keeps the current mode. At 1920x1080, HD becomes a
            // 1280x720 window, while FullHD stays full screen because 1920 is not greater than
            // 1920.
            if(Screen.width>width && Screen.height>height){
              Screen.SetResolution(width,height,false);
            }else{
              Screen.SetResolution(width,height,Screen.fullScreen);
            }
       }

    }

   
}
