/*
 * Wraps one floor-plan brochure response for display and builds sized image links for brochures.
 */
using System;
using Core.App.Domain;

namespace Shared.Models.FloorPlan
{
    public class FloorPlanDetailModel
    {
        public const string URL_IMAGE = "http://ws.example/api//image/brochure/{0}/{1}";
        public FloorPlanDetailModel()
        {
        }
        public FloorPlanDetailModel(FloorPlanBrochureResponse obj, bool IsPhone)
        {
            // Type joins the response's Type and NumOfRooms with two spaces. NumberOfRoom is not
            // filled here, and the IsPhone flag is not read.
            Type = obj.Type + "  " +obj.NumOfRooms;
            Description = obj.Description;
            
            Id = obj.Brochure_ID;
        }
        public int Id { get; set; }
        public string Type { get; set; }
        public string NumberOfRoom { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Fills URL_IMAGE's two placeholders with id and then width, and the id passed in need not
        /// be this model's Id.
        /// </summary>
        public string GetLinkImage(int id, int width)
        {
            return string.Format(URL_IMAGE, id, width);
        }
    }
}
