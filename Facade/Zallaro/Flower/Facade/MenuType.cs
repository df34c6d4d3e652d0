/*
 * Plain enumerations naming menu sections, form priority, return type, mail kinds, add-approve
 * kinds, login name status and whether an approve serial changes; none assigns values, so each
 * member equals its zero-based position and reordering members changes those numbers.
 */
namespace Zallaro.Flower.Facade
{
	public enum MenuType
	{
		Main,
		FormDefine,
		ApproveModel,
		SystemConfig,
		SystemManage,
		SystemReport	,
        Participant
	}
	public enum FormPriority
	{
		Low,
		Common,
		High
	}
	public enum ReturnType
	{
		DataSet,
	}
    public enum MailType
    {
        AgentSet,
        AgentCancel,
        Hurry,
        Forward,
        ApproveOverDue,
        ProcessOverDue,
        Reserved,
        ApplyAlterForm,
        Withdraw
    }
	public enum AddApproveType
	{
		AddApprover,
		AddDealer
	}

    public enum LoginNameStatus
    {
        None,
        Multi
    }

	 public enum ChangeApproveSerial
	 {
		 Change,
		 NotChange
	 }
}
