namespace LorveZo.Tool.Common
{
   public class MemoryCacheHelper
    {
       public MemoryCacheHelper()
       {
           
       }
    }
}
