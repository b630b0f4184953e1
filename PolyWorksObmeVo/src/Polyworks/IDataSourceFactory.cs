/*
 * Creates a PolyWorks data source for a workspace path, version and Uri.
 */
using System;
namespace PolyWorksObmeVo.Polyworks
{
	public interface IDataSourceFactory
	{
		IPolyworksDataSource Create(string workspacePath, string version, Uri uri);
	}
}
