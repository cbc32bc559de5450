/*
 * Maps one floor-plan search response onto display properties, keeping the Id and copying the text
 * fields as given.
 */
using Core.App.Domain;

namespace Shared.Models.FloorPlan
{
    public class FloorPlanModel
    {
        public FloorPlanModel()
        {
            Id = 0;
        }
        public FloorPlanModel(FloorPlanResponse obj)
        {
            Id = obj.Id;
            // A null project name becomes an empty string, while District, PropertyType and Top
            // stay null if absent.
            ProjectName = obj.Projectname ?? "";
            District = obj.District;
            PropertyType = obj.PropertyType;
            Top = obj.Top;
            // TotalUnits is stored as text, using the response value's own ToString.
            TotalUnits = obj.TotalUnits.ToString();
        }
        public int Id { get; set; }
        public string ProjectName { get; set; }
        public string District { get; set; }
        public string PropertyType { get; set; }
        public string Top { get; set; }
        public string TotalUnits { get; set; }
    }
}
