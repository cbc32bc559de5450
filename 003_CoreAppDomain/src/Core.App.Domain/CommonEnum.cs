/*
 * Declares status, notification-request and report-category enums with explicit integer values,
 * plus an empty StatusLoad enum.
 */
namespace Core.App.Domain
{
public enum StatusResponse {
        ERROR = -1,
        INFORMATION = 0,
        SUCCESS = 1
    }
/// <summary>
/// Values are not in declaration order, so casting stored integers depends on these exact numbers.
/// </summary>
public enum NotifyRequestEnum
	{
		Insert = 0,
		Update = 1,
		Select = 2,
        Orthers = -1,
        All = 3,
        Read = 4,
        SA_Approved = 5,
        SA_Rejected = 6
	}

    public enum TranPropReportTypeEnum
    {
        PropertyType = 0,
        TransactionType = 1,
        ReportType = 2,
        Orthers = -1
    }
}

namespace Core.App.Domain.Common
{
    public enum StatusLoad { }
}
