/*
 * Property category and type shapes plus two lookup requests. A type's PropCatID is nullable, so a
 * type can exist with no category, while the lookup-by-category request always carries an int.
 */
namespace Core.App.Domain
{
    public class PropertyCat_ListingSG
    {
        public int PropCatID { get; set; }
        public string Name { get; set; }


    }

    public class PropertyType_ListingSG
    {
        public int PropTypeID { get; set; }
        public int? PropCatID { get; set; }
        public string Name { get; set; }

    }

    public class ListPropTypeByPropCatID
    {
        public int PropCatID { get; set; }
    }

    public class GetListPrivateHdb
    {
        public string CatName { get; set; }
    }
}
