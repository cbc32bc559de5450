/*
 * Request type whose only value is a decimal Id.
 */
using ServiceStack;

namespace Core.App.Domain
{
    public class GetListing
    {
	    public decimal Id { get; set; }
    }
}
