using UnityEngine;
using System.Collections.Generic;

public partial class terraincomposer_save : MonoBehaviour
{
	public List<prelayer_class> prelayers=new List<prelayer_class>();
	// The indices into prelayers of the open placement areas; the last one is being filled.
	public List<int> prelayer_stack=new List<int>();
	public prelayer_class prelayer;
	public List<terrain_class> terrains=new List<terrain_class>();
	public terrain_class preterrain;
	public settings_class settings=new settings_class();
	public List<filter_class> filter=new List<filter_class>();
	public layer_class current_layer;

	public bool generate;
	public bool generateDone;
	public bool generate_error;
	public bool generate_world_mode;
	// Each generate_object call handles generate_speed+1 rows.
	public int generate_speed;
	public float generate_time;
	public float generate_time_start;
	public float generate_call_time;
	public float auto_speed_time;
	public float frames;
	public bool break_x;
	public int row_object_count;

	public int seed;
	public Vector3 position;
	public Vector3 scale;
	public RaycastHit hit;
	public int layerHit;
	public float local_x;
	public float local_y;
	public float local_x_rot;
	public float local_y_rot;
	public float degree;
	public float height;
	public float height_interpolated;
	public float random_range;
	public float random_range2;
	public float filter_value;
	public float filter_strength;
	public float subfilter_value;
	public float layer_x;
	public float layer_y;
	public bool place;

	/// <summary>
	/// Moves prelayer.count_terrain on to the first active, assigned terrain from there (from 0
	/// when first is set) and returns whether there is one.
	/// </summary>
	public virtual bool find_terrain (bool first){
		if(first)prelayer.count_terrain=0;
		for(;prelayer.count_terrain<terrains.Count;prelayer.count_terrain++){
			if(terrains[prelayer.count_terrain].active && terrains[prelayer.count_terrain].terrain)return true;
		}
		return false;
	}
	/// <summary>
	/// Readies preterrain for generation: its size, rect and heightmap conversion from its Terrain,
	/// its area (the whole terrain unless its own area is active), and the rows of prelayer, which
	/// start at the top of that area.
	/// </summary>
	public virtual void generate_terrain_start (){
		var data=preterrain.terrain.terrainData;
		var pos=preterrain.terrain.transform.position;
		preterrain.size=data.size;
		preterrain.rect=new Rect(pos.x,pos.z,data.size.x,data.size.z);
		preterrain.heightmap_conversion=new Vector2(data.size.x/(data.heightmapResolution-1),data.size.z/(data.heightmapResolution-1));
		if(!preterrain.prearea.active)preterrain.prearea.area=preterrain.rect;
		prelayer.prearea.area=preterrain.prearea.area;
		prelayer.x=prelayer.prearea.area.x;
		prelayer.y=prelayer.prearea.area.yMax;
		prelayer.break_x_value=0;
	}
	public virtual void terrain_apply (terrain_class preterrain1){
		if(preterrain1.active && preterrain1.terrain)preterrain1.terrain.Flush();
	}
	/// <summary>
	/// Turns the point (x,y) about (center_x,center_y) by angle degrees the way a turn about the
	/// y axis turns the x-z plane: with 90, a point ahead of the centre (+y) goes to its right (+x).
	/// </summary>
	public virtual Vector2 calc_rotation_pixel (float x,float y,float center_x,float center_y,float angle){
		var sin=Mathf.Sin(angle*Mathf.Deg2Rad);
		var cos=Mathf.Cos(angle*Mathf.Deg2Rad);
		var dx=x-center_x;
		var dy=y-center_y;
		return new Vector2(center_x+dx*cos+dy*sin,center_y-dx*sin+dy*cos);
	}
	/// <summary>
	/// The slope in degrees at the terrain-local point (x,y), from the heights smooth heightmap
	/// samples to each side (at least one).
	/// </summary>
	public virtual float calc_terrain_angle (terrain_class preterrain1,float x,float y,int smooth){
		var data=preterrain1.terrain.terrainData;
		var last=data.heightmapResolution-1;
		if(smooth<1)smooth=1;
		var hx=(int)Mathf.Clamp((int)(x/preterrain1.heightmap_conversion.x),0,last);
		var hy=(int)Mathf.Clamp((int)(y/preterrain1.heightmap_conversion.y),0,last);
		var x0=System.Math.Max(hx-smooth,0);
		var x1=System.Math.Min(hx+smooth,last);
		var y0=System.Math.Max(hy-smooth,0);
		var y1=System.Math.Min(hy+smooth,last);
		float dx=0;
		float dy=0;
		if(x1>x0)dx=(data.GetHeight(x1,hy)-data.GetHeight(x0,hy))/((x1-x0)*preterrain1.heightmap_conversion.x);
		if(y1>y0)dy=(data.GetHeight(hx,y1)-data.GetHeight(hx,y0))/((y1-y0)*preterrain1.heightmap_conversion.y);
		return Mathf.Atan(Mathf.Sqrt(dx*dx+dy*dy))*Mathf.Rad2Deg;
	}
	/// <summary>
	/// One filter at the current point. Its input (its constant value, height or degree) is placed
	/// in its range: filter_value is where it lies there (0..1) and picks the object, and
	/// subfilter_value is 1 inside the range and 0 outside. filter_strength keeps the product over
	/// the layer's filters, so a point must pass every one of them.
	/// </summary>
	public virtual void calc_filter_value (filter_class filter1,float y,float x){
		var input=filter1.value;
		if(filter1.type==filter_type_enum.height)input=height;
		else if(filter1.type==filter_type_enum.steepness)input=degree;
		var range=filter1.range_end-filter1.range_start;
		if(range>0)filter_value=Mathf.Clamp01((input-filter1.range_start)/range);
		else filter_value=0;
		if(input>=filter1.range_start && input<=filter1.range_end)subfilter_value=1;
		else subfilter_value=0;
		filter_strength*=subfilter_value;
	}
	/// <summary>
	/// Readies the child prelayer that object1 opens: its area and step go back to the stored
	/// area_old and step_old (the caller then scales and moves them), it takes the object's rotation
	/// (turned on by the caller), and its row and placement counters start again.
	/// </summary>
	public virtual void set_object_child (object_class object1,Vector3 rotation){
		var child=prelayers[object1.prelayer_index];
		child.prearea.area=child.prearea.area_old;
		child.prearea.step=child.prearea.step_old;
		child.prearea.rotation=rotation;
		child.prearea.rotation_active=false;
		child.x=child.prearea.area.x;
		child.break_x_value=0;
		for(var i=0;i<child.layer.Count;i++){
			for(var i2=0;i2<child.layer[i].object_output.@object.Count;i2++)child.layer[i].object_output.@object[i2].placed_prelayer=0;
		}
	}
}

/// <summary>A placement area: rows step.y apart walked down from area.yMax, points step.x apart.</summary>
[System.Serializable]
public class area_class
{
	public bool active;
	public Rect area;
	public Rect area_old;
	public Vector2 step=new Vector2(10,10);
	public Vector2 step_old=new Vector2(10,10);
	public Vector2 center;
	public Vector3 rotation;
	public bool rotation_active;
}

[System.Serializable]
public class neighbor_class
{
	// Indices into terrains, -1 for none.
	public int left=-1;
	public int right=-1;
}

[System.Serializable]
public class terrain_class
{
	public Terrain terrain;
	public string name="";
	public bool active=true;
	public int index;
	public Rect rect;
	public Vector3 size;
	// World units per heightmap sample along x and z.
	public Vector2 heightmap_conversion;
	public area_class prearea=new area_class();
	public bool on_row;
	public neighbor_class neighbor=new neighbor_class();
}

[System.Serializable]
public class prelayer_class
{
	// The place in prelayers; 0 is the root, the others are opened by objects.
	public int index;
	public List<layer_class> layer=new List<layer_class>();
	public area_class prearea=new area_class();
	public float x;
	public float y;
	public float counter_y;
	public float break_x_value;
	public int count_terrain;
}

[System.Serializable]
public class prefilter_class
{
	// Indices into filter.
	public List<int> filter_index=new List<int>();
}

[System.Serializable]
public class curve_class
{
	// Maps filter_value to a place in the object list, from 0 up to below 1: at first always the
	// first object.
	public AnimationCurve curve=new AnimationCurve(new Keyframe(0,0),new Keyframe(1,0));
}

[System.Serializable]
public class object_output_class
{
	public curve_class object_value=new curve_class();
	public List<object_class> @object=new List<object_class>();
	public float scale=1;
	public int placed;
}

[System.Serializable]
public class layer_class
{
	public prefilter_class prefilter=new prefilter_class();
	public float strength=1;
	public bool positionSeed;
	public object_output_class object_output=new object_output_class();
}

[System.Serializable]
public class object_class
{
	public Vector3 position_start;
	public Vector3 position_end;
	public bool random_position;
	public Vector3 rotation_start;
	public Vector3 rotation_end;
	public Vector3 parent_rotation;
	public bool terrain_rotate;
	public bool terrain_height;
	public Vector3 scale_start=Vector3.one;
	public Vector3 scale_end=Vector3.one;
	public float unlink_y;
	public float unlink_z;
	public bool raycast;
	public float cast_height;
	public float ray_radius;
	public Vector3 ray_direction=Vector3.down;
	public float ray_length;
	public int layerMask=-1;
	public bool pivot_center;
	public int placed;
	public int placed_prelayer;
	// The object opens a placement area of prelayers[prelayer_index] around itself.
	public bool prelayer_created;
	public int prelayer_index;
}

public enum filter_type_enum {constant,height,steepness}

[System.Serializable]
public class filter_class
{
	public filter_type_enum type;
	// The input of a constant filter.
	public float value;
	public float range_start;
	public float range_end=1;
}

[System.Serializable]
public class vertex_class
{
	public Vector3[] vertices;
}

[System.Serializable]
public class normal_class
{
	public Vector3 normal;
	public Vector4 tangent;
}

[System.Serializable]
public class settings_class
{
	public bool showTerrains=true;
	// Heightmap samples to each side for the slope.
	public int smooth_angle=1;
	public float global_degree_strength=1;
	public float global_degree_level;
	public float global_height_strength=1;
	public float global_height_level;
	public Material mesh_material;
}
