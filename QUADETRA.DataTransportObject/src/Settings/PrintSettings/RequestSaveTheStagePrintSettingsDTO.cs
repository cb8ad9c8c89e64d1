/*
 * Request body for the stage print settings, with each field under a SerializerJosn key. Range is
 * a single string, although RespondPrintSettingsForTheStageDTO offers range as a collection.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace LorveZo.DataTransportObject.Settings.PrintSettings
{
    public class RequestSaveTheStagePrintSettingsDTO
    {
        [SerializerJosn("unique_identifier", true)]
        public string UniqueIdentifier { get; set; }
        [SerializerJosn("name", true)]
        public string Name { get; set; }
        [SerializerJosn("paper_width", true)]
        public string PaperWidth { get; set; }
        [SerializerJosn("range", true)]
        public string Range { get; set; }
        [SerializerJosn("brand", true)]
        public string CurrentBrand{get; set;}
        /// <summary>
        /// Times is an int, while paper width is sent as a string.
        /// </summary>
        [SerializerJosn("times", true)]
        public int Times { get; set; }
    }
}
