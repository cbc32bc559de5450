using System.Collections.Generic;
using ServiceStack;
using System;
using Core.App.Domain;
using System.Threading.Tasks;

namespace Core.App.Service {
	public partial class PropertySearchService :IPropertySearchService {
		public async Task<byte[]> GetBrochureImage2(int brochure_Id){
		    var image = await _service.GetAsync<byte[]>("image/brochure/"+ brochure_Id+"/byte");

			var task =  Task.Run(()=> 
			                     image);
			return await task;
		}


		public async Task<byte[]> GetBrochureImage2(int brochure_Id,int width){
		    var image = await _service.GetAsync<byte[]>("image/brochure/"+ brochure_Id+"/"+width+ "/byte");
		    
			var task =  Task.Run(()=> 
			                     image);
			return await task;
		}

		public async Task<byte[]> GetBrochureImage2(int brochure_Id, int width,int height){
		    var image = await _service.GetAsync<byte[]>("image/brochure/"+ brochure_Id+"/"+width+ "/"+height+"/byte");
		    
			var task =  Task.Run(()=> 
			                     image);
			return await task;
		}

		public async Task<List<byte[]>> GetProjectBrochure2(int projectFID){
		    var images = await _service.GetAsync<List<byte[]>>("image/brochure/"+ projectFID+"/byte/list");
		    
			var task =  Task.Run(()=> 
			                     images);
			return await task;
		}

		public async Task<List<byte[]>> GetProjectBrochure2(int projectFID,int width){
		     var images = await _service.GetAsync<List<byte[]>>("image/brochure/"+ projectFID+"/"+width+ "/byte/list");
		     
			var task =  Task.Run(()=> 
			                     images);
			return await task;
		}

		public async Task<List<byte[]>> GetProjectBrochure2(int projectFID,int width,int height){
		     var images = await _service.GetAsync<List<byte[]>>("image/brochure/"+ projectFID+"/"+width+ "/"+height+ "/byte/list");
		     
			var task =  Task.Run(()=> 
			                     images);
			return await task;
		}


		public async Task<byte[]> GetListingImage2(int listingImage_Id)
		{
		    var image = await _service.GetAsync<byte[]>("image/listing/"+ listingImage_Id+ "/byte");
		    
			var task =  Task.Run(()=> 
			                     image);
			return await task;
		} 

		public async Task<byte[]> GetListingImage2(int listingImage_Id,int width)
		{
		    var image = await _service.GetAsync<byte[]>("image/listing/"+ listingImage_Id+ "/"+width+"/byte");
		    
			var task =  Task.Run(()=> 
			                     image);
			return await task;
		} 

		public async Task<byte[]> GetListingImage2(int listingImage_Id,int width,int height)
		{
		    var image = await _service.GetAsync<byte[]>("image/listing/"+ listingImage_Id+ "/"+width+ "/"+height+"/byte");
		    
			var task =  Task.Run(()=> 
			                     image);
			return await task;
		}
	}
}
