/*
 * Protobuf message that holds one guide's configuration and also carries runtime state: the
 * trigger and step objects built from it, the current step index and the step now running.
 * CheckGuideTriggere evaluates every condition. If all of them pass, it marks this guide's data as
 * current and guiding, switches the global control type to Guide, and calls Start. Start rebuilds
 * the steps from the Step configs and starts step 0. NextStep and GetGuideCurrentStep stop the
 * previous step before starting the one at StepIndex, and Stop unregisters the popup notifications
 * and clears all triggers and steps. Init must run first, because ConditionList and StepList stay
 * null until it does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

public sealed class GuideConfig : pb::IMessage<GuideConfig>
{
	/// <summary>
	/// Index into StepList of the running step. It is not serialized, and Start sets it back to 0.
	/// </summary>
	public int StepIndex;

	/// <summary>
	/// Holds fields read with tags this message does not know, so WriteTo, Equals and MergeFrom
	/// keep them instead of dropping them.
	/// </summary>
	private pb::UnknownFieldSet _unknownFields;

	/// <summary>
	/// Each parse starts from a fresh instance made by the parameterless constructor.
	/// </summary>
	private static readonly pb::MessageParser<GuideConfig> _parser = new pb::MessageParser<GuideConfig>(() => new GuideConfig());

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public static pb::MessageParser<GuideConfig> Parser { get { return _parser; } }

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public static pbr::MessageDescriptor Descriptor
	{
		// Index 4 picks this message out of the message types declared in the descriptor file.
		get { return global::GuideConfigReflection.Descriptor.MessageTypes[4]; }
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	pbr::MessageDescriptor pb::IMessage.Descriptor
	{
		get { return Descriptor; }
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public GuideConfig()
	{
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public GuideConfig(GuideConfig other) : this()
	{
		// Copies only the serialized fields; Trigger, the repeated fields and the unknown fields
		// are cloned. StepIndex, the condition and step lists, ExtraData and the current step
		// start at their defaults in the copy.
		id_ = other.id_;
		order_ = other.order_;
		guideName_ = other.guideName_;
		triggerToSaveData_ = other.triggerToSaveData_;
		completeLimit_ = other.completeLimit_;
		trigger_ = other.trigger_ != null ? other.trigger_.Clone() : null;
		step_ = other.step_.Clone();
		discard_ = other.discard_;
		relevanceIds_ = other.relevanceIds_.Clone();
		notSave_ = other.notSave_;
		checkLastStepToSaveData_ = other.checkLastStepToSaveData_;
		notConstraint_ = other.notConstraint_;
		_unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public GuideConfig Clone()
	{
		return new GuideConfig(this);
	}

	/// <summary>Field number for the "id" field.</summary>
	public const int IdFieldNumber = 1;
	private int id_;
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public int Id
	{
		get { return id_; }
		set { id_ = value; }
	}

	/// <summary>Field number for the "order" field.</summary>
	public const int OrderFieldNumber = 2;
	private int order_;
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public int Order
	{
		get { return order_; }
		set { order_ = value; }
	}

	/// <summary>Field number for the "guideName" field.</summary>
	public const int GuideNameFieldNumber = 3;
	private string guideName_ = "";
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public string GuideName
	{
		get { return guideName_; }
		// CheckNotNull throws on null, so an unset name is always the empty string, never null.
		set { guideName_ = pb::ProtoPreconditions.CheckNotNull(value, "value"); }
	}

	/// <summary>Field number for the "triggerToSaveData" field.</summary>
	public const int TriggerToSaveDataFieldNumber = 4;
	private bool triggerToSaveData_;
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public bool TriggerToSaveData
	{
		get { return triggerToSaveData_; }
		set { triggerToSaveData_ = value; }
	}

	/// <summary>Field number for the "completeLimit" field.</summary>
	public const int CompleteLimitFieldNumber = 5;
	private int completeLimit_;
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public int CompleteLimit
	{
		get { return completeLimit_; }
		set { completeLimit_ = value; }
	}

	/// <summary>Field number for the "trigger" field.</summary>
	public const int TriggerFieldNumber = 6;
	private global::GuideTriggerConfig trigger_;
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public global::GuideTriggerConfig Trigger
	{
		get { return trigger_; }
		set { trigger_ = value; }
	}

	/// <summary>Field number for the "step" field.</summary>
	public const int StepFieldNumber = 7;
	/// <summary>
	/// Tag 58 is field 7 with wire type 2 (7 &lt;&lt; 3 | 2), the length-delimited form each
	/// embedded step message is written with.
	/// </summary>
	private static readonly pb::FieldCodec<global::GuideStepConfig> _repeated_step_codec
		= pb::FieldCodec.ForMessage(58, global::GuideStepConfig.Parser);
	/// <summary>
	/// Read-only collection of step configs. InitStep builds step objects from it in this order,
	/// and GetStepConfig searches it.
	/// </summary>
	private readonly pbc::RepeatedField<global::GuideStepConfig> step_ = new pbc::RepeatedField<global::GuideStepConfig>();
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public pbc::RepeatedField<global::GuideStepConfig> Step
	{
		get { return step_; }
	}

	/// <summary>Field number for the "discard" field.</summary>
	public const int DiscardFieldNumber = 8;
	private bool discard_;
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public bool Discard
	{
		get { return discard_; }
		set { discard_ = value; }
	}

	/// <summary>Field number for the "relevanceIds" field.</summary>
	public const int RelevanceIdsFieldNumber = 9;
	/// <summary>
	/// Tag 74 is field 9 with wire type 2, the packed form. MergeFrom also accepts the unpacked tag
	/// 72.
	/// </summary>
	private static readonly pb::FieldCodec<int> _repeated_relevanceIds_codec
		= pb::FieldCodec.ForInt32(74);
	private readonly pbc::RepeatedField<int> relevanceIds_ = new pbc::RepeatedField<int>();
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public pbc::RepeatedField<int> RelevanceIds
	{
		get { return relevanceIds_; }
	}

	/// <summary>Field number for the "notSave" field.</summary>
	public const int NotSaveFieldNumber = 10;
	private bool notSave_;
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public bool NotSave
	{
		get { return notSave_; }
		set { notSave_ = value; }
	}

	/// <summary>Field number for the "checkLastStepToSaveData" field.</summary>
	public const int CheckLastStepToSaveDataFieldNumber = 11;
	private bool checkLastStepToSaveData_;
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public bool CheckLastStepToSaveData
	{
		get { return checkLastStepToSaveData_; }
		set { checkLastStepToSaveData_ = value; }
	}

	/// <summary>Field number for the "notConstraint" field.</summary>
	public const int NotConstraintFieldNumber = 12;
	private bool notConstraint_;
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public bool NotConstraint
	{
		get { return notConstraint_; }
		set { notConstraint_ = value; }
	}

	/// <summary>
	/// Trigger objects built by CreateCondition from Trigger.Condition.List; null until Init.
	/// </summary>
	public ExtendList<GuideTrigger> ConditionList{get; private set;}

	/// <summary>
	/// Step objects built by InitStep, one for each Step config whose instance type resolves; null
	/// until Init.
	/// </summary>
	public ExtendList<GuideStep> StepList{get; private set;}
	
	/// <summary>
	/// Created by the first Init or ClearExtraData call and emptied by later ones.
	/// </summary>
	public Dictionary<string , object> ExtraData{get; private set;}
	/// <summary>
	/// 当前正在执行的引导步骤实例
	/// </summary>
	public GuideStep GuideCurrentStep{get;private set;}

	/// <summary>
	/// Looked up from GuideDataHandler by Id on every read rather than cached.
	/// </summary>
	public GuideData GuideData
	{
		get
		{
			return DataHandler<GuideDataHandler>.Instance.GetGuideInstanceData(Id);
		}
	}

	public bool IsLastStep
	{
		get
		{
			// Example: with three steps this is true only at StepIndex 2. With an empty StepList,
			// 0 never equals -1, so it is false.
			return StepIndex == StepList.Count -1;
		}
	}

	/// <summary>
	/// Creates each collection on the first call and clears it on later calls, so Init also resets
	/// a guide for reuse.
	/// </summary>
	public void Init()
	{
		ClearExtraData();
		if(ConditionList == null)
		{
			ConditionList = new ExtendList<GuideTrigger>();
		}
		else
		{
			ConditionList.Clear();
		}

		if(StepList == null)
		{
			StepList = new ExtendList<GuideStep>();
		}
		else
		{
			StepList.Clear();
		}
	}

	public void ClearExtraData()
	{
		if(ExtraData == null)
		{
			ExtraData = new Dictionary<string, object>();
		}
		else
		{
			ExtraData.Clear();
		}
	}

	public void ClearTriggerAndStep()
	{
		// Each trigger and step drops its guide data before the lists are emptied.
		foreach(var item in ConditionList.ToArray)
		{
			item.ClearGuideData();
		}

		foreach(var item in StepList.ToArray)
		{
			item.ClearGuideData();
		}
		ConditionList.Clear();
		StepList.Clear();
	}

	/// 不清理触发的数据
	public void ResetTriggerAndStep()
	{
		// Resets triggers and step status in place, keeping both lists and the objects in them.
		ResetTrigger();
		ResetStep();
	}

	/// <summary>
	/// 创建触发器实例
	/// </summary>
	public void CreateCondition()
	{
		// Clearing first makes repeated calls rebuild the list rather than append to it. Trigger
		// must be set. Names the factory cannot resolve are logged there and skipped.
		ConditionList.Clear();
		foreach(var item in Trigger.Condition.List)
		{
			GuideTrigger guideTrigger = GuideObjectFactory.NewGuideTrigger(item , this);
			if(guideTrigger != null)
				ConditionList.Add(guideTrigger);		
		}
	}

	/// <summary>
	/// 某触发器是否可触发
	/// </summary>
	public bool GuideTriggered()
	{
		// All conditions must pass, and the loop stops at the first failure; an empty
		// ConditionList yields true. On failure every trigger is reset, and user data on every
		// trigger is cleared whatever the result.
		bool state = true;
		foreach(var item in ConditionList.ToArray)
		{
			bool _state = item.GuideTriggered();
			if(!_state)
			{
				state = false;
				break;
			}
		}
		if(!state)
		{
			ResetTrigger();
		}
		ClearUserData();
		return state;
	}

	/// <summary>
	/// 检查某触发器是否可触发
	/// </summary>
	public bool CheckGuideTriggere()
	{
		// On success the order matters: the guide layer and the guiding state are set before Start
		// builds and starts step 0.
		bool state = GuideTriggered();
		if(state)
		{
			Global.Instance.CreateGuideLayerNode();
			DataHandler<GuideDataHandler>.Instance.CurrentGuideData = GuideData;
			DataHandler<GuideDataHandler>.Instance.IsGuiding = true;
			Global.Instance.controlType = GlobalControlType.Guide;
			Start();
			// GuideCurrentStep was set by Start just above, so the id recorded here is that of the
			// first step.
			DataHandler<GuideDataHandler>.Instance.StepCompleteGuideData(GuideData, GuideCurrentStep.Config.Id);
		}
		return state;
	}

	public void ResetTrigger()
	{
		foreach(var item in ConditionList.ToArray)
		{
			// Resets each trigger, so the next check starts over.
			item.ResetTrigger();
		}
	}

	public void ClearUserData()
	{
		foreach(var item  in ConditionList.ToArray)
		{
			item.ClearUserData();
		}
	}


	public void ResetStep()
	{
		foreach(var item in StepList.ToArray)
		{
			item.ResetStatus();
		}
	}
	/// <summary>
	/// Stops every step before dropping them and nulls GuideCurrentStep, so the next
	/// GetGuideCurrentStep does not stop a discarded step a second time.
	/// </summary>
	public void ClearStep()
	{
		foreach(var item in StepList.ToArray)
		{
			item.Stop();
		}
		StepList.Clear();
		GuideCurrentStep = null;
	}
	/// <summary>
	/// 创建引导步骤
	/// </summary>
	public void InitStep()
	{
		// Appends without clearing, so it relies on ClearStep having run first, as Start does. A
		// config whose instance name does not resolve is skipped, so later steps move down one
		// index.
		foreach(var item in Step)
		{
			GuideStep guideStep = GuideObjectFactory.NewGuideStep(item , this);
			if(guideStep != null)
				StepList.Add(guideStep);
		}
	}
	public void GetGuideCurrentStep()
	{
		// StepIndex must be a valid index into StepList; the previous step is stopped before the
		// new one starts.
		if(GuideCurrentStep != null)
		{
			GuideCurrentStep.Stop();
		}
		GuideCurrentStep = StepList[StepIndex];
		GuideCurrentStep.Start();
		Debug.Log("guide.GetGuideCurrentStep."+GuideCurrentStep.Config.InstanceName);
	}

	public void NextStep()
	{
		// At the last step the index is not advanced, so the same step is stopped and started
		// again. Example: with 3 steps, StepIndex 1 moves to 2; at 2, index 3 is rejected and step
		// 2 restarts.
		int index = StepIndex + 1;
		if(index < StepList.Count)
		{
			StepIndex = index;
		}
		GetGuideCurrentStep();
	}

	/// <summary>
	/// 根据引导步骤Id获取对应的配置信息
	/// </summary>
	public GuideStepConfig GetStepConfig(int stepId)
	{
		// Linear search over the Step configs. The first config with a matching Id is returned,
		// and null means none matched.
		foreach(var item in Step)
		{
			if(item.Id == stepId)
			{
				return item;
			}
		}
		return null;
	}

	public void EndGuide()
	{
		DataHandler<GuideDataHandler>.Instance.EndGuideData();
	}
	/// <summary>
	/// 开始执行指引，开启运行中引导的步骤实例
	/// </summary>
	public void Start()
	{
		// Both registrations use this object as owner, so Stop can remove them by owner. Each
		// handler takes the popup's resource name from UserInfo.
		GameLib.NotificationCenter.NotificationCenter.Default.Register("PopupWindowOnShowNotification" , this , msg => {

			string resourceName = msg.UserInfo.toString();
			HandlerPopupWindowOnShowStepComplete(resourceName);
		});

		GameLib.NotificationCenter.NotificationCenter.Default.Register("PopupWindowWillHideNotification" , this , msg => {
			string resourceName = msg.UserInfo.toString();
			HandlerPopupWindowOnHideStepComplete(resourceName);
		});
		// Stops and discards any earlier step objects, rebuilds them from the configs and starts
		// at index 0.
		ClearStep();
		InitStep();
		StepIndex = 0;
		GetGuideCurrentStep();
	}
	/// <summary>
	/// 停止指引的触发和执行
	/// </summary>
	public void Stop()
	{
		// Removes the two registrations made in Start, then clears triggers and steps; both lists
		// stay allocated but empty.
		GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PopupWindowOnShowNotification" , this ,null);
		GameLib.NotificationCenter.NotificationCenter.Default.RemoveRegister("PopupWindowWillHideNotification" , this , null);
		ClearTriggerAndStep();
	}


	bool CommonHandlerGuideStatus()
	{
		if(!DataHandler<GuideDataHandler>.Instance.IsGuiding)
		{
			return false;
		}
		if(GuideData == null)
		{
			return false;
		}
		GuideData guideData = DataHandler<GuideDataHandler>.Instance.CurrentGuideData;
		if(guideData != GuideData)
		{
			return false;
		}

		if(guideData.GuideConfig.GuideCurrentStep == null)
		{
			return false;
		}
		GuideStep currentStep = guideData.GuideConfig.GuideCurrentStep;
		if(currentStep.Config.NotCheckPopup)
		{
			return false;
		}
		return true;
	}

	void HandlerPopupWindowOnShowStepComplete(string resourceName)
	{
		
	}
	void HandlerPopupWindowOnHideStepComplete(string resourceName)
	{
	}

	/// <summary>
	/// Forwards to the running step's UpdateStatus. Before Start or after ClearStep there is no
	/// running step, so nothing happens.
	/// </summary>
	public void UpdateStatus()
	{
		if(GuideCurrentStep == null)
		{
			return;
		}
		GuideCurrentStep.UpdateStatus();
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public override bool Equals(object other)
	{
		// Compares only serialized fields and unknown fields; StepIndex, the step and condition
		// lists, ExtraData and the running step are ignored.
		return Equals(other as GuideConfig);
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public bool Equals(GuideConfig other)
	{
		if (ReferenceEquals(other, null))
		{
			return false;
		}
		if (ReferenceEquals(other, this))
		{
			return true;
		}
		if (Id != other.Id) return false;
		if (Order != other.Order) return false;
		if (GuideName != other.GuideName) return false;
		if (TriggerToSaveData != other.TriggerToSaveData) return false;
		if (CompleteLimit != other.CompleteLimit) return false;
		if (!object.Equals(Trigger, other.Trigger)) return false;
		if (!step_.Equals(other.step_)) return false;
		if (Discard != other.Discard) return false;
		if (!relevanceIds_.Equals(other.relevanceIds_)) return false;
		if (NotSave != other.NotSave) return false;
		if (CheckLastStepToSaveData != other.CheckLastStepToSaveData) return false;
		if (NotConstraint != other.NotConstraint) return false;
		return Equals(_unknownFields, other._unknownFields);
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public override int GetHashCode()
	{
		// Fields at their default value add nothing to the hash, matching how WriteTo leaves them
		// out.
		int hash = 1;
		if (Id != 0) hash ^= Id.GetHashCode();
		if (Order != 0) hash ^= Order.GetHashCode();
		if (GuideName.Length != 0) hash ^= GuideName.GetHashCode();
		if (TriggerToSaveData != false) hash ^= TriggerToSaveData.GetHashCode();
		if (CompleteLimit != 0) hash ^= CompleteLimit.GetHashCode();
		if (trigger_ != null) hash ^= Trigger.GetHashCode();
		hash ^= step_.GetHashCode();
		if (Discard != false) hash ^= Discard.GetHashCode();
		hash ^= relevanceIds_.GetHashCode();
		if (NotSave != false) hash ^= NotSave.GetHashCode();
		if (CheckLastStepToSaveData != false) hash ^= CheckLastStepToSaveData.GetHashCode();
		if (NotConstraint != false) hash ^= NotConstraint.GetHashCode();
		if (_unknownFields != null)
		{
			hash ^= _unknownFields.GetHashCode();
		}
		return hash;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public override string ToString()
	{
		// Diagnostic JSON covering only the serialized fields.
		return pb::JsonFormatter.ToDiagnosticString(this);
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void WriteTo(pb::CodedOutputStream output)
	{
		// Writes fields in field-number order and skips defaults. Each raw tag is the field number
		// shifted left by 3, or-ed with the wire type; for example, 8 is field 1 as a varint and
		// 26 is field 3 as length-delimited.
		if (Id != 0)
		{
			output.WriteRawTag(8);
			output.WriteInt32(Id);
		}
		if (Order != 0)
		{
			output.WriteRawTag(16);
			output.WriteInt32(Order);
		}
		if (GuideName.Length != 0)
		{
			output.WriteRawTag(26);
			output.WriteString(GuideName);
		}
		if (TriggerToSaveData != false)
		{
			output.WriteRawTag(32);
			output.WriteBool(TriggerToSaveData);
		}
		if (CompleteLimit != 0)
		{
			output.WriteRawTag(40);
			output.WriteInt32(CompleteLimit);
		}
		if (trigger_ != null)
		{
			output.WriteRawTag(50);
			output.WriteMessage(Trigger);
		}
		// Repeated fields are written through their codecs, and an empty list writes nothing.
		step_.WriteTo(output, _repeated_step_codec);
		if (Discard != false)
		{
			output.WriteRawTag(64);
			output.WriteBool(Discard);
		}
		relevanceIds_.WriteTo(output, _repeated_relevanceIds_codec);
		if (NotSave != false)
		{
			output.WriteRawTag(80);
			output.WriteBool(NotSave);
		}
		if (CheckLastStepToSaveData != false)
		{
			output.WriteRawTag(88);
			output.WriteBool(CheckLastStepToSaveData);
		}
		if (NotConstraint != false)
		{
			output.WriteRawTag(96);
			output.WriteBool(NotConstraint);
		}
		if (_unknownFields != null)
		{
			_unknownFields.WriteTo(output);
		}
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public int CalculateSize()
	{
		// Follows WriteTo field by field: each field that is present costs one tag byte plus its
		// payload, and a bool is always 1 + 1 bytes.
		int size = 0;
		if (Id != 0)
		{
			size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
		}
		if (Order != 0)
		{
			size += 1 + pb::CodedOutputStream.ComputeInt32Size(Order);
		}
		if (GuideName.Length != 0)
		{
			size += 1 + pb::CodedOutputStream.ComputeStringSize(GuideName);
		}
		if (TriggerToSaveData != false)
		{
			size += 1 + 1;
		}
		if (CompleteLimit != 0)
		{
			size += 1 + pb::CodedOutputStream.ComputeInt32Size(CompleteLimit);
		}
		if (trigger_ != null)
		{
			size += 1 + pb::CodedOutputStream.ComputeMessageSize(Trigger);
		}
		size += step_.CalculateSize(_repeated_step_codec);
		if (Discard != false)
		{
			size += 1 + 1;
		}
		size += relevanceIds_.CalculateSize(_repeated_relevanceIds_codec);
		if (NotSave != false)
		{
			size += 1 + 1;
		}
		if (CheckLastStepToSaveData != false)
		{
			size += 1 + 1;
		}
		if (NotConstraint != false)
		{
			size += 1 + 1;
		}
		if (_unknownFields != null)
		{
			size += _unknownFields.CalculateSize();
		}
		return size;
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void MergeFrom(GuideConfig other)
	{
		// A null source leaves this message unchanged. Scalars are overwritten only when the
		// source holds a non-default value.
		if (other == null)
		{
			return;
		}
		if (other.Id != 0)
		{
			Id = other.Id;
		}
		if (other.Order != 0)
		{
			Order = other.Order;
		}
		if (other.GuideName.Length != 0)
		{
			GuideName = other.GuideName;
		}
		if (other.TriggerToSaveData != false)
		{
			TriggerToSaveData = other.TriggerToSaveData;
		}
		if (other.CompleteLimit != 0)
		{
			CompleteLimit = other.CompleteLimit;
		}
		// The trigger message is merged field by field into an existing or newly created message
		// rather than replaced.
		if (other.trigger_ != null)
		{
			if (trigger_ == null)
			{
				trigger_ = new global::GuideTriggerConfig();
			}
			Trigger.MergeFrom(other.Trigger);
		}
		// Repeated steps and ids are appended, not replaced. Example: merging two steps into a
		// message that has three leaves five.
		step_.Add(other.step_);
		if (other.Discard != false)
		{
			Discard = other.Discard;
		}
		relevanceIds_.Add(other.relevanceIds_);
		if (other.NotSave != false)
		{
			NotSave = other.NotSave;
		}
		if (other.CheckLastStepToSaveData != false)
		{
			CheckLastStepToSaveData = other.CheckLastStepToSaveData;
		}
		if (other.NotConstraint != false)
		{
			NotConstraint = other.NotConstraint;
		}
		_unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
	}

	[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
	public void MergeFrom(pb::CodedInputStream input)
	{
		uint tag;
		// ReadTag returns 0 at the end of input, which ends the loop. Tags not listed here go to
		// _unknownFields.
		while ((tag = input.ReadTag()) != 0)
		{
			switch (tag)
			{
				default:
					_unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
					break;
				case 8:
				{
					Id = input.ReadInt32();
					break;
				}
				case 16:
				{
					Order = input.ReadInt32();
					break;
				}
				case 26:
				{
					GuideName = input.ReadString();
					break;
				}
				case 32:
				{
					TriggerToSaveData = input.ReadBool();
					break;
				}
				case 40:
				{
					CompleteLimit = input.ReadInt32();
					break;
				}
				case 50:
				{
					// A repeated trigger field merges into the message already read, as protobuf
					// does for embedded messages.
					if (trigger_ == null)
					{
						trigger_ = new global::GuideTriggerConfig();
					}
					input.ReadMessage(trigger_);
					break;
				}
				case 58:
				{
					step_.AddEntriesFrom(input, _repeated_step_codec);
					break;
				}
				case 64:
				{
					Discard = input.ReadBool();
					break;
				}
				// Both the packed (74) and unpacked (72) encodings of field 9 are accepted, so
				// either writer's output parses.
				case 74:
				case 72:
				{
					relevanceIds_.AddEntriesFrom(input, _repeated_relevanceIds_codec);
					break;
				}
				case 80:
				{
					NotSave = input.ReadBool();
					break;
				}
				case 88:
				{
					CheckLastStepToSaveData = input.ReadBool();
					break;
				}
				case 96:
				{
					NotConstraint = input.ReadBool();
					break;
				}
			}
		}
	}
}
