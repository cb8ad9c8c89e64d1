/*
 * Pairs an action name with its PassDishData payload, without serialization attributes.
 */
using LorveZo.Service.Core;

namespace LorveZo.DataTransportObject.Hall.PassDish
{
   public class PassDishDto
    {
       public string action { get; set;  }
       public PassDishData data { get; set;  }
    }

  
}
