namespace PolyWorksObmeVo.Polyworks
{
    using LanroVel.Inspector;
    /// <summary>
    ///  Representa uma factory para instanciar a classe InspectorClient
    /// </summary>
    public class InspectorClientFactory : IInspectorClientFactory
    {
        /// <summary>
        /// Each call returns a new client, but all clients share the static lock, the semaphore and
        /// the singleton cache.
        /// </summary>
        public IInspectorClient Create(IPolyworksDataSource datasource)
        {
            return new InspectorClient(datasource);
        }

        /// <summary>
        /// Initializes a new instance of the InspectorClientFactory class.
        /// </summary>
        public InspectorClientFactory()
        {
        }
    }
}
