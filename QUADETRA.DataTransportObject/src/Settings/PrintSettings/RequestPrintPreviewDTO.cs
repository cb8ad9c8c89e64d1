/*
 * Two-string request body, template and type, each tagged with SerializerJosn; either stays null
 * unless set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    public class RequestPrintPreviewDTO
    {       
        [SerializerJosn("template", true)]
        public string Template { get; set; }

        [SerializerJosn("type", true)]
        public string Type { get; set; }
    }
}
