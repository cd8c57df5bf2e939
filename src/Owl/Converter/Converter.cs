using System;

using UnityEngine;

namespace Owl.Converter
{
    public class Converter
    {
        

        public Converter()
        {
            
        }
    }

    public class JsonMiniConverter{
        public JsonMiniConverter()
        {
            
        }
        public static object instance { get; set; }
    }
}
