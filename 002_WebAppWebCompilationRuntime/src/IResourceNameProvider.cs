/*
 * Declares a two-way mapping between resource paths and resource names.
 */
using System.Web.Compilation;

namespace WebApp.Web.Compilation.Runtime {
	public interface IResourceNameProvider {
		string GetName(string path);
		string GetPath(string name);
	}
}
