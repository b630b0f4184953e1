/*
 * Builds an inspector client bound to the data source passed in.
 */
namespace PolyWorksObmeVo.Polyworks
{
    public interface IInspectorClientFactory
    {
        IInspectorClient Create(IPolyworksDataSource datasource);
    }
}
