using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public partial class Character : MonoBehaviour {
	public const string bool_move = "Move";
	public const string bool_stand = "Stand";
	public const string bool_hide = "Hide";
	public const string bool_targeting = "Targeting";
	public const string bool_blocker = "Blocker";

	public const string trigger_hit = "Hit";
	public const string trigger_reload = "Reload";
	public const string trigger_alert = "Allert";

	public const string float_move = "Move_Type";
	public const string float_stand = "Stand_Type";
	public const string float_target_y = "Target_Y";
	public const string float_target_x = "Target_X";
	public const string float_shoot_r = "Shoot_R";
	public const string float_weapon_eq = "Weapon_Equipped";
	public const string float_weapon_variation = "Weapon_Variation";
	public const string float_seat_high = "In_Car_Hight";

	public const string layer_shielding = "Shielding";

	[SerializeField] 
	Animator animator;
	
	
	[SerializeField] 
	SkinnedMeshRenderer bodyMesh;
	[SerializeField] 
	SkinnedMeshRenderer headMesh;
	[SerializeField] 
	SkinnedMeshRenderer legsMesh;
	[SerializeField] 
	SkinnedMeshRenderer eyesMesh;
	
	[SerializeField] 
	FallPhysics fallPhysics;

	[SerializeField]
	BonesMap bones;
	[SerializeField] 
	Rigidbody[] rbs;

	List<Accessory> accessories = new List<Accessory>();
	HashSet<IDroppable> droppables = new HashSet<IDroppable>();
	Dictionary<string, Tween> toFloatTweens = new Dictionary<string, Tween>();
	
	Dictionary<SkinnedMeshRenderer, bool> rendererStates;

	bool _protected;
	
	public bool Protected => _protected;

	public Transform Head => GetBone(Bones.Head);

	public CharacterController Controller => GetComponent<CharacterController>();

	public List<Animator> animators => new List<Animator>(GetComponentsInChildren<Animator>());

	public enum Accessories {
		Head,
		Hand,
		HandWeapon,
		Body
	}
	
	public enum Parts {
		Head,
		Body,
		Legs
	}
	
	public enum Bones {
		Head,
		Body,
		LeftHandGun,
		LeftHandHolder,
		RightHandGun,
		RightHandHolder
	}
	
	public enum AnimationType {
		Stand,
		Move,
		Hide,
		Targeting
	}
	
	
	public void CollectRigidBodies() {
		rbs = GetComponentsInChildren<Rigidbody>();
#if UNITY_EDITOR
		UnityEditor.EditorUtility.SetDirty(this);
#endif
	}
	
	public Transform GetBone(Bones bone) {
		return bones[bone].transform;
	}
	
	
	public void SetAnimationSpeed(float speed) {
		animator.speed = speed;
	}

	public void RemoveRigidBodies() {
		rbs = null;
	}

	public void AttatchObjectToBone(Transform obj, Bones bone) {
		obj.SetParent(bones[bone].transform);
		obj.localRotation = Quaternion.identity;
		obj.localPosition = Vector3.zero;
	}

	public bool HasItemOnBone(Bones bone) {
		return bones[bone].childCount > 0;
	}

	public Rigidbody[] GetRigidBodies() {
		return rbs;
	}

	public void ToggleRagdoll(bool on, bool kinematic = false) {
		
		animator.enabled = !on;
		foreach (var r in rbs) {
			r.isKinematic = kinematic;
			r.useGravity = !kinematic;
			r.detectCollisions = on;
		}
	}

	public void SetTrigger(string name) {
		animator.SetTrigger(name);
	}

	public void ResetTrigger(string name) {
		animator.ResetTrigger(name);
	}

	public void SetBool(string name, bool value) {
		animator.SetBool(name, value);
	}

	public void SetFloat(string name, float value) {
		animator.SetFloat(name, value);
	}
	
	public void SetInt(string name, int value) {
		animator.SetInteger(name, value);
	}

	public void DOFloat(string name, float value, float duration = .2f) {
		if(toFloatTweens.ContainsKey(name)) toFloatTweens[name].Kill();
		
		toFloatTweens[name] = DOTween.To(() => animator.GetFloat(name), f => {
				animator.SetFloat(name, f);
			},
			value, duration);
	}

	public void SwitchAnimationTo(AnimationType animation) {
		if(animation == AnimationType.Stand) {
			SetBool(bool_move, false);
			SetBool(bool_stand, true);
			SetBool(bool_hide, false);
			SetBool(bool_targeting, false);
		}else if(animation == AnimationType.Move) {
			SetBool(bool_move, true);
			SetBool(bool_stand, false);
			SetBool(bool_hide, false);
			SetBool(bool_targeting, false);
		}
		else {
			SetBool(bool_move, false);
			
			
			SetBool(bool_stand, animation == AnimationType.Hide || animation == AnimationType.Targeting);
			SetBool(bool_hide, animation == AnimationType.Hide);
			SetBool(bool_targeting, animation == AnimationType.Targeting);
			
		}
	}

	public void UpdateState() {
		
	}

	public string GetAnimationFromType(AnimationType type){
		switch (type){
			case AnimationType.Stand: return "Stand";
			case AnimationType.Move: return "Move";
			case AnimationType.Hide: return "Hide";
			case AnimationType.Targeting: return "Targeting";
		}

		return "Stand";
	}

	

	public void UpdateCharacter(OutfitDesign design) {
		UpdateVisual(The.Resources.GetOutfit(design.type));
		
		foreach (var a in accessories)
			Destroy(a.gameObject);
		
		accessories.Clear();
		AddAccessories(design);
	}
	
	public void UpdateCharacter(BossDesign design) {
		UpdateVisual(The.Resources.GetBoss(design.type));	
	}
	
	public void UpdateCharacter(ActorDesign design) {
		UpdateVisual(The.Resources.GetActor(design.type));
		AddAccessories(design);
	}

	public void AddDistinctFeature(int feature) {
		var data = The.Resources.GetDistinct(feature);
		var accessory = Instantiate(data.obj, transform);

		var acc = accessory.GetComponent<Accessory>();
		AttatchObjectToBone(acc.transform, GetBoneFromAccessory(data.bone));
		
		accessories.Add(acc);
		
		UpdateHolster(acc, data.bone);
	}
	

	void AddAccessories(Design design) {
		foreach (var i in design.accessories) {
			if(i.index != -1) {
				AccessoriesData.Data a = The.Resources.GetAccessory(i.bone, i.index);
				var accessory = Instantiate(a.obj, transform);
				
				var acc = accessory.GetComponent<Accessory>();
				acc.InitColliders();
				
				accessories.Add(acc);
				
				accessory.transform.SetParent(bones[GetBoneFromAccessory(i.bone)].transform);
				accessory.transform.localPosition = Vector3.zero;
				accessory.transform.localRotation = Quaternion.identity;
				
				UpdateHolster(acc, i.bone);
			}
			
			
		}
	}


	/// <summary>
	/// Places the accessory's gun holster by its holster type; accessories without a holster are
	/// left as they are.
	/// </summary>
	void UpdateHolster(Accessory acc, Accessories bone) {
		if (!acc.holster)
			return;
		acc.holster.gameObject.SetActive(true);

		switch (acc.holsterType) {
			case WeaponHolsterType.Left:
				acc.holster.localPosition = new Vector3(-.12f, .05f, -.01f);
				acc.holster.localEulerAngles = Vector3.zero;
				break;
			case WeaponHolsterType.Right:
				acc.holster.localPosition = Vector3.zero + new Vector3(.12f, .05f, -.01f);
				acc.holster.localEulerAngles = Vector3.zero;
				break;
			case WeaponHolsterType.Center:
				break;
			default:
				acc.holster.gameObject.SetActive(false);
				break;
		}
		
		if(bone == Accessories.Hand)
			acc.holster.localEulerAngles = new Vector3(0f, 90f, 0f);
	}

	Bones GetBoneFromAccessory(Accessories acc) {
		switch (acc) {
			case Accessories.Head:
				return Bones.Head;
			case Accessories.Hand:
				return Bones.LeftHandGun;
			case Accessories.HandWeapon:
				return Bones.LeftHandHolder;
			case Accessories.Body:
				return Bones.Body;
		}

		return Bones.Head;
	}

	void UpdateVisual(CharacterData bodyParts) {
		SetPart(Parts.Head, bodyParts);
		SetPart(Parts.Body, bodyParts);
		SetPart(Parts.Legs, bodyParts);
	}

	void SetPart(Parts type, CharacterData bodyParts) {
		switch (type) {
			case Parts.Body:
				bodyMesh.sharedMesh = bodyParts.GetPart(Parts.Body);
				bodyMesh.material = bodyParts.GetMaterial(Parts.Body);
				break;
			case Parts.Head:
				headMesh.sharedMesh = bodyParts.GetPart(Parts.Head);
				headMesh.material = bodyParts.GetMaterial(Parts.Head);
				break;
			case Parts.Legs:
				legsMesh.sharedMesh = bodyParts.GetPart(Parts.Legs);
				break;
		}
	}

	public void ToggleRenderes(bool on) {
		if(rendererStates == null) {
			rendererStates = new Dictionary<SkinnedMeshRenderer, bool>();

			rendererStates[bodyMesh] = bodyMesh.enabled;
			rendererStates[headMesh] = headMesh.enabled;
			rendererStates[legsMesh] = legsMesh.enabled;
			rendererStates[eyesMesh] = eyesMesh.enabled;
		}
		
		
		foreach (var r in rendererStates) {
			r.Key.enabled = on && r.Value;
		}
	}

	public void TurnOffShadows() {
		bodyMesh.shadowCastingMode = 
			headMesh.shadowCastingMode = 
				legsMesh.shadowCastingMode = 
					UnityEngine.Rendering.ShadowCastingMode.Off;
		
		foreach (var a in accessories) {
			a.ShadowsOff();
		}
	}

	public void PlayFallPhysics() {
		foreach (var r in rbs)
			fallPhysics.PlayPhysics(transform, r);
	}
}
