/*
 * Display data for one carousel entry: name, image path, subtitle, description, a complexity
 * number and three notes, each with its own icon path and action string. Every string starts as ""
 * rather than null, and Complexity starts at 0.
 */
namespace MineZo.Client.Shared.Components
{
    public class CarouselDataObject
    {
        public string Name { get; set; } = "";
        public string ImagePath { get; set; } = "";
        public string Subtitle { get; set; } = "";
        public string Description { get; set; } = "";
        public int Complexity { get; set; }
        public string Note1 { get; set; } = "";
        public string Note2 { get; set; } = "";
        public string Note3 { get; set; } = "";
        public string Note1IconPath { get; set; } = "";
        public string Note2IconPath { get; set; } = "";
        public string Note3IconPath { get; set; } = "";
        public string Note1Action { get; set; } = "";
        public string Note2Action { get; set; } = "";
        public string Note3Action { get; set; } = "";
    }
}
