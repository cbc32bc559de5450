/*
 * Fetches brochure and listing images as raw bytes by building relative routes and awaiting
 * _service.GetAsync for each; overloads only add optional width, then height, path segments before
 * the "/byte" suffix.
 */
using System.Collections.Generic;
using ServiceStack;
using System;
using Core.App.Domain;
using System.Threading.Tasks;

namespace Core.App.Service {
	public partial class PropertySearchService :IPropertySearchService {
		public async Task<byte[]> GetBrochureImage2(int brochure_Id){
		    return await _service.GetAsync<byte[]>("image/brochure/"+ brochure_Id+"/byte");
		}


		/// <summary>
		/// Width goes between the id and "/byte", so GetBrochureImage2(7, 300) requests
		/// "image/brochure/7/300/byte".
		/// </summary>
		public async Task<byte[]> GetBrochureImage2(int brochure_Id,int width){
		    return await _service.GetAsync<byte[]>("image/brochure/"+ brochure_Id+"/"+width+ "/byte");
		}

		public async Task<byte[]> GetBrochureImage2(int brochure_Id, int width,int height){
		    return await _service.GetAsync<byte[]>("image/brochure/"+ brochure_Id+"/"+width+ "/"+height+"/byte");
		}

		/// <summary>
		/// Shares the "image/brochure/" prefix with the single-brochure routes but takes a project
		/// id; only the trailing "/list" segment separates them, and the response is read as one
		/// byte array per image.
		/// </summary>
		public async Task<List<byte[]>> GetProjectBrochure2(int projectFID){
		    return await _service.GetAsync<List<byte[]>>("image/brochure/"+ projectFID+"/byte/list");
		}

		public async Task<List<byte[]>> GetProjectBrochure2(int projectFID,int width){
		     return await _service.GetAsync<List<byte[]>>("image/brochure/"+ projectFID+"/"+width+ "/byte/list");
		}

		public async Task<List<byte[]>> GetProjectBrochure2(int projectFID,int width,int height){
		     return await _service.GetAsync<List<byte[]>>("image/brochure/"+ projectFID+"/"+width+ "/"+height+ "/byte/list");
		}


		public async Task<byte[]> GetListingImage2(int listingImage_Id)
		{
		    return await _service.GetAsync<byte[]>("image/listing/"+ listingImage_Id+ "/byte");
		} 

		public async Task<byte[]> GetListingImage2(int listingImage_Id,int width)
		{
		    return await _service.GetAsync<byte[]>("image/listing/"+ listingImage_Id+ "/"+width+"/byte");
		} 

		/// <summary>
		/// Height is only ever sent after width, so no overload requests a height alone.
		/// </summary>
		public async Task<byte[]> GetListingImage2(int listingImage_Id,int width,int height)
		{
		    return await _service.GetAsync<byte[]>("image/listing/"+ listingImage_Id+ "/"+width+ "/"+height+"/byte");
		}
	}
}
