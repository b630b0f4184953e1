/*
 * Pairs a picture name with a flag telling whether a match was found.
 */
using PolyWorksObmeVo.Logic.Core;

namespace PolyWorksObmeVo.Logic.Core
{
	public class LinkPicAndSnap
	{
		public bool Found { get; set; }
		public string PicName { get; set; }
	}
}
