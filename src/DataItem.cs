/*
 * Plain row record with three string properties, shown by the grid.
 */
namespace NoRecordsGridView
{
    public class DataItem
    {
        public string Name { get; set; }
        public string Class { get; set; }
        public string Description { get; set; }
    }
}
