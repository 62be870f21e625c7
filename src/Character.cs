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
		}else if(animation == AnimationType.Move) {
			SetBool(bool_move, true);
			SetBool(bool_stand, false);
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
		UpdateVisual(design);
		
		foreach (var a in accessories)
			Destroy(a.gameObject);
		
		accessories.Clear();
		AddAccessories(design);
	}
	
	public void UpdateCharacter(BossDesign design) {
		UpdateVisual(design);	
	}
	
	public void UpdateCharacter(ActorDesign design) {
		UpdateVisual(design);
		AddAccessories(design);
	}

	public void AddDistinctFeature(int feature) {
		var accs = AccessoriesData.Instance.accessories;
		var accessory = Instantiate(accs[feature].character, transform);

		var acc = accessory.GetComponent<Accessory>();
		acc.SetHand();
		acc.follower.enabled = true;
		
		accessories.Add(acc);
		
		UpdateLayer(accs[feature]);
	}
	

	void AddAccessories(Design design) {
		foreach (var i in design.Accessories) {
			var accs = AccessoriesData.Instance.accessories;
			
			if(i != -1 && i < accs.Count) {
				var accessory = Instantiate(accs[i].character, transform);
				
				var acc = accessory.GetComponent<Accessory>();
				acc.Init();
				
				accessories.Add(acc);

				AccessoriesData.Data a = accs.Find(data => data.index == i);
				
				accessory.transform.SetParent(bones[GetBoneFromAccessory(a.bone)].transform);
				accessory.transform.localPosition = Vector3.zero;
				accessory.transform.localRotation = Quaternion.identity;
				
				UpdateLayer(a);
			}
			
			
		}
	}


	void UpdateLayer(AccessoriesData.Data data) {
		data.holster.gun.gameObject.SetActive(true);

		switch (data.holsterType) {
			case WeaponHolsterType.Left:
				data.holster.gun.localPosition = new Vector3(-.12f, .05f, -.01f);
				data.holster.gun.localEulerAngles = Vector3.zero;
				break;
			case WeaponHolsterType.Right:
				data.holster.gun.localPosition = Vector3.zero + new Vector3(.12f, .05f, -.01f);
				data.holster.gun.localEulerAngles = Vector3.zero;
				break;
			case WeaponHolsterType.Center:
				break;
			default:
				data.holster.gun.gameObject.SetActive(false);
				break;
		}
		
		if(data.bone == Accessories.Hand)
			data.holster.gun.localEulerAngles = new Vector3(0f, 90f, 0f);
	}

	Bones GetBoneFromAccessory(Accessories acc) {
		switch (acc) {
			case Accessories.Head:
				return Bones.Head;
			case Accessories.Hand:
				return Bones.LeftHandGun;
			case Accessories.HandWeapon:
				return Bones.LeftHandHolder;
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
				bodyMesh.sharedMesh = CharacterData.Instance.characterObject.bodyMeshes[bodyParts.body];
				bodyMesh.material = CharacterData.Instance.characterObject.texturesMaterial[bodyParts.skin];
				break;
			case Parts.Head:
				headMesh.sharedMesh = CharacterData.Instance.characterObject.headMeshes[bodyParts.face];
				headMesh.material = CharacterData.Instance.characterObject.eyeTexturesMaterial[bodyParts.eye];
				break;
			case Parts.Legs:
				legsMesh.sharedMesh = CharacterData.Instance.characterObject.legsMeshes[bodyParts.legs];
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
		fallPhysics.PlayFall();
	}
}
