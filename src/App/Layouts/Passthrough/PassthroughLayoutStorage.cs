using Elvora.ApplicationPlatform;
using Elvora.Stg;

using App.Layouts.Storage;

namespace App.Layouts.Passthrough {

	/// <summary>
	/// A storage that keeps and applies nothing, for pages whose layout is not kept (those of a
	/// drawing opened read-only).
	/// </summary>
	class PassthroughLayoutStorage : LayoutStorage {

        /// <summary>
        /// Not named Instance because the inherited static Instance is typed as LayoutStorage and
        /// holds a base instance.
        /// </summary>
        public static PassthroughLayoutStorage PassthroughInstance = new PassthroughLayoutStorage();

		public override bool Applay(StgNode node, IDocumentWindowFrame frame)  {
			return true;
		}

		public override bool Scrape(StgNode node, StgNode defaults, IDocumentWindowFrame frame)  {
			return true;
		}
	}
}
