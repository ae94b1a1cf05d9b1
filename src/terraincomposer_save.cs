/*
 * Scatters objects over terrain areas row by row, and turns Unity terrains into plain meshes with
 * helpers for per-vertex normals. generate_object does a limited slice of rows per call and
 * returns a code: 1 when more rows remain, 2 when an area finished, 3 when a placed object opened
 * a child prelayer. The current prelayer, the prelayer_stack of indexes, preterrain and the filter
 * fields are class state shared across calls, so the caller must keep calling until the work ends.
 * convert_terrains_to_mesh checks every terrain before building one mesh per active terrain with
 * convert_terrain_to_mesh. The calc_normal methods average cross products of neighbouring grid
 * vertices, and the border variants borrow vertices from the adjoining terrain.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public partial class terraincomposer_save : MonoBehaviour
{
	/// <summary>
	/// Each call handles generate_speed+1 rows, walking y downward. For example, with y=100, step 1
	/// and generate_speed 2, it handles rows 100, 99 and 98, then sets y to 97 for the next call.
	/// </summary>
	public virtual int generate_object (prelayer_class prelayer3){
		// Rate of calls per second, taken from the time since the previous call.
		frames= 1/(Time.realtimeSinceStartup-auto_speed_time);
		auto_speed_time=Time.realtimeSinceStartup;
		break_x=false;
		row_object_count=0;
		prelayer3.counter_y=prelayer3.y;
		// The row step comes from the prelayer field, which is the active prelayer on the stack.
		while(prelayer3.counter_y>=prelayer3.y-generate_speed*prelayer.prearea.step.y){
			generate_call_time=Time.realtimeSinceStartup;
			var counter_y=prelayer3.counter_y;
			// A row below yMin means this area is finished.
			if(prelayer3.counter_y<prelayer3.prearea.area.yMin){
				// A child prelayer is done: pop it, make the parent current again and return 2 so
				// the parent resumes from its saved break point.
				if(prelayer_stack.Count>1){
					prelayer_stack.RemoveAt(prelayer_stack.Count-1);
					prelayer=prelayers[prelayer_stack[prelayer_stack.Count-1]];
					generate_error=false;
					return 2;
				}
				else{
					// In world mode, the root area covers all terrains at once, so every terrain
					// is applied and generation stops.
					if(generate_world_mode){
						generate=false;
						for(var t=0; t<terrains.Count; t++)terrain_apply(terrains[t]);
					}	
					generate_time=Time.realtimeSinceStartup-generate_time_start;
					// Otherwise it moves on to the next terrain that find_terrain accepts, or
					// marks the whole run done when none is left.
					if(generate){
						prelayer3.count_terrain++;
						if(find_terrain(false)){
							preterrain=terrains[prelayer3.count_terrain];
							generate_terrain_start();
						}
						else {
							generate=false;
							generateDone=true;
						}	
					}	
					generate_error=false;
					return 2;
				}
			}
			else {
				// Marks which terrains this row crosses, using each terrain's own area x as the
				// test x.
				if(generate_world_mode || prelayer3.index>0){
					for(var  i3=0; i3<terrains.Count; i3++){
						if(terrains[i3].rect.Contains(new Vector2(terrains[i3].prearea.area.x,counter_y))) terrains[i3].on_row=true;
						else terrains[i3].on_row=false;
					}
				}	
				// break_x_value holds the x offset saved when a child prelayer broke into this
				// row. It is cleared at once so later rows start at the left edge.
				prelayer3.x=prelayer3.prearea.area.x+prelayer3.break_x_value;
				prelayer3.break_x_value=0;
				while(prelayer3.x<=prelayer3.prearea.area.xMax){
					var counter_x=prelayer3.x;
					var point_y=prelayer3.counter_y;
					// Finds the terrain under the point, and skips points that lie on no terrain.
					// Rotation is applied only after the terrain has been chosen from the
					// unrotated point.
					if(generate_world_mode || prelayer3.index>0){
						var found=true;
						for(var t=0;t<terrains.Count;t++){
							if(terrains[t].rect.Contains(new Vector2(counter_x,point_y))){
								found=false;
								preterrain=terrains[t];
								break;
							}
						}
						if(found){
							prelayer3.x+=prelayer3.prearea.step.x;
							continue ;
						}	
						if(prelayer3.prearea.rotation_active){
							var rotation=calc_rotation_pixel(counter_x,point_y,prelayer3.prearea.center.x,prelayer3.prearea.center.y,prelayer3.prearea.rotation.y);
							counter_x=rotation.x;
							point_y=rotation.y;
						}	
					}

					// Coordinates relative to the terrain's corner. The _rot copies hold the same
					// values here.
					local_x=counter_x-preterrain.rect.x;
					local_y=point_y-preterrain.rect.y;
					local_x_rot=counter_x-preterrain.rect.x;
					local_y_rot=point_y-preterrain.rect.y;
					if(settings.showTerrains){
						// The height is GetHeight in world units divided by the terrain height, so
						// it falls in 0..1 before the global strength and level are applied.
						degree=calc_terrain_angle(preterrain ,local_x_rot,local_y_rot,settings.smooth_angle)*settings.global_degree_strength+settings.global_degree_level;
						height=(preterrain.terrain.terrainData.GetHeight((int)(local_x_rot/preterrain.heightmap_conversion.x),(int)(local_y_rot/preterrain.heightmap_conversion.y)))/preterrain.size.y*settings.global_height_strength+settings.global_height_level;
					}	
					random_range=Random.Range(0f,1000f);
					int i;
					// Each layer may place at most one object at this point.
					for(i=0; i<prelayer3.layer.Count; i++){
						current_layer=prelayer3.layer[i];
						filter_value=0;
						filter_strength=1;
						layer_x=local_x_rot;
						layer_y=local_y_rot;
					// filter_value and filter_strength are reset for each layer before its filters
					// run, and the checks below read them afterwards.
					for(var i4=0; i4<current_layer.prefilter.filter_index.Count; i4++) calc_filter_value(filter[current_layer.prefilter.filter_index[i4]],point_y,counter_x);
					if(subfilter_value*current_layer.strength*filter_strength>0){
						// The curve maps the filter value to a fraction of the object list. For
						// example, with 4 objects a curve result of 0.5 picks index 2.
						var object_index=(int)(current_layer.object_output.object_value.curve.Evaluate(filter_value)*(current_layer.object_output.@object.Count));
						object_class current_object=current_layer.object_output.@object[object_index];
						// With positionSeed, the random stream depends on the point and the layer,
						// so the same point gives the same placement each run. For example, seed
						// 100, y 5, x 4 and layer 0 give 100-10+20 = 110.
						if(current_layer.positionSeed)
							if((point_y==0)||(counter_x==0)){
								Random.seed=(int)(seed-10+(point_y+1)*(counter_x+1)+10000000*(i+1));
							}
							else {
								Random.seed=(int)(seed-10+point_y*counter_x*(i+1));
							}
						random_range2=Random.Range(0f,1f);
						// The point is kept with a probability equal to the combined strength. For
						// example, a product of 0.3 keeps about 30% of points.
						if(random_range2>subfilter_value*current_layer.strength*filter_strength){
							continue ;
						}	
						place=true;
						var rot_parent=Quaternion.identity;
						position=new Vector3(counter_x,0,point_y);
						var start=current_object.position_start;
						var end=current_object.position_end;
						var position1=Vector3.zero;
						position1.x=Random.Range(start.x,end.x);
						position1.y=Random.Range(start.y,end.y);
						position1.z=Random.Range(start.z,end.z);
						if(current_object.random_position){
							// The jitter is up to one grid step in either direction, so objects
							// leave the regular grid.
							position1.x+=Random.Range(-prelayer3.prearea.step.x,prelayer3.prearea.step.x);
							position1.z+=Random.Range(-prelayer3.prearea.step.y,prelayer3.prearea.step.y);
						}	
						position+=position1;
						if(current_object.terrain_rotate){
							var normal1=preterrain.terrain.terrainData.GetInterpolatedNormal((local_x_rot+position1.x)/preterrain.size.x, (local_y_rot+position1.z)/preterrain.size.z);
							// Shrinking the horizontal normal components to two thirds tilts
							// objects less than the actual slope.
							normal1.x=(normal1.x/3)*2; 
							normal1.z=(normal1.z/3)*2;
							rot_parent=Quaternion.FromToRotation(Vector3.up,normal1);
						}	
						// The random tilts are composed in x, then y, then z order, and the fixed
						// parent rotation is applied last.
						rot_parent*=Quaternion.AngleAxis(Random.Range(current_object.rotation_start.x,current_object.rotation_end.x),Vector3.right);
						rot_parent*=Quaternion.AngleAxis(Random.Range(current_object.rotation_start.y,current_object.rotation_end.y),Vector3.up);
						rot_parent*=Quaternion.AngleAxis(Random.Range(current_object.rotation_start.z,current_object.rotation_end.z),Vector3.forward);
						rot_parent=rot_parent*Quaternion.Euler(current_object.parent_rotation);
						if(current_object.terrain_height){
							// GetInterpolatedHeight takes 0..1 coordinates and returns a height
							// relative to the terrain, so the terrain's world y is added.
							height_interpolated=preterrain.terrain.terrainData.GetInterpolatedHeight((local_x_rot+position1.x)/preterrain.size.x, (local_y_rot+position1.z)/preterrain.size.z);
							position.y=height_interpolated+preterrain.terrain.transform.position.y+position1.y;
						}
						// x scale is random, and trend_rate is where it landed in its range. y and
						// z centre on the same fraction of their ranges, widened by unlink times
						// trend and clamped to start..end. For example, x 1..3 picked 2 gives a
						// rate of 0.5. With y 1..5, unlink_y 0 forces y=3, while unlink_y 0.5
						// gives 2.5..3.5.
						var range=current_object.scale_end.x-current_object.scale_start.x;
						scale.x=Random.Range(current_object.scale_start.x,current_object.scale_end.x);
						var trend=scale.x-current_object.scale_start.x;
						var trend_rate=range!=0?trend/range:0;
						var range_y=current_object.scale_end.y-current_object.scale_start.y;
						var start_y=range_y*trend_rate-current_object.unlink_y*(trend)+current_object.scale_start.y;
						if(start_y<current_object.scale_start.y) start_y=current_object.scale_start.y;
						var end_y=range_y*trend_rate+current_object.unlink_y*trend+current_object.scale_start.y;
						if(end_y>current_object.scale_end.y) end_y=current_object.scale_end.y;
						scale.y=Random.Range(start_y,end_y);
						var range_z=current_object.scale_end.z-current_object.scale_start.z;
						var start_z=range_z*trend_rate-current_object.unlink_z*(trend)+current_object.scale_start.z;
						if(start_z<current_object.scale_start.z) start_z=current_object.scale_start.z;
						var end_z=range_z*trend_rate+current_object.unlink_z*trend+current_object.scale_start.z;
						if(end_z>current_object.scale_end.z) end_z=current_object.scale_end.z;
						scale.z=Random.Range(start_z,end_z);
						// The sphere is cast from cast_height above the point. The hit's layer
						// number is turned into a bit so it can be tested against layerMask.
						if((current_object.raycast)&&(Physics.SphereCast(position+new Vector3(0,current_object.cast_height,0),current_object.ray_radius, current_object.ray_direction, out hit, current_object.ray_length))){
							layerHit=(int)Mathf.Pow(2,hit.transform.gameObject.layer);
							if((layerHit&current_object.layerMask)!=0) position.y=hit.point.y;
						}	
						// Raises the object by half its own y scale, before the output scale is
						// multiplied in.
						if(current_object.pivot_center) position.y+=scale.y/2;
						scale*=current_layer.object_output.scale;
						if(place){
							current_object.placed++;
							current_object.placed_prelayer+=1;
							current_layer.object_output.placed+=1;
							row_object_count++;
							// An object with an active prelayer of its own becomes the area for
							// that prelayer. This prelayer's resume point is saved, the child is
							// pushed, and 3 is returned.
							if((current_object.prelayer_created)&&(prelayers[current_object.prelayer_index].prearea.active)){
								set_object_child(current_object,rot_parent.eulerAngles);
								prelayer3.x+=prelayer3.prearea.step.x;
								prelayer3.y=prelayer3.counter_y;
								// Resumes at the next x in this row, or at the next row with no
								// offset when the row is used up.
								if(prelayer3.x<=prelayer.prearea.area.xMax){
									prelayer3.break_x_value=prelayer3.x-prelayer3.prearea.area.x;
								}
								else {
									prelayer3.y-=prelayer3.prearea.step.y;
									prelayer3.break_x_value=0;
								}	
								prelayer_stack.Add(current_object.prelayer_index);
								prelayer=prelayers[current_object.prelayer_index];
								// The child area is its stored area scaled by the object's x/z
								// scale and moved to the object. For example, area_old x -5, width
								// 10, scale 2 and position 100 give x 90 and width 20.
								prelayer.prearea.area.x=position.x+prelayer.prearea.area_old.x*scale.x;
								prelayer.prearea.area.y=position.z+prelayer.prearea.area_old.y*scale.z;
								prelayer.prearea.area.width=prelayer.prearea.area_old.width *scale.x;
								prelayer.prearea.area.height=prelayer.prearea.area_old.height *scale.z;
								// Tests the quaternion's y component, not an Euler angle.
								if(rot_parent.y!=0){
									prelayer.prearea.rotation=rot_parent.eulerAngles;
									prelayer.prearea.rotation_active=true;
								}	
								// Both steps become half the diagonal of step_old. For example,
								// step_old 2,2 gives sqrt(8)/2 ≈ 1.414.
								prelayer.prearea.step.y=Mathf.Sqrt(Mathf.Pow(prelayer.prearea.step_old.x,2)+Mathf.Pow(prelayer.prearea.step_old.y,2))/2;
								prelayer.prearea.step.x=prelayer.prearea.step.y;
								prelayer.prearea.center=new Vector2(position.x,position.z);
								// Rows run downward, so the child starts at its top edge.
								prelayer.y=prelayer.prearea.area.yMax;
								return 3;
							}
						}
					}
					}
					prelayer3.x+=prelayer3.prearea.step.x;
				}
				prelayer3.counter_y-=prelayer.prearea.step.y;
			}
		}
		// Moves y past every row handled in this call, so the next call continues below them.
		prelayer3.y-=(generate_speed+1)*prelayer.prearea.step.y;
		generate_time=Time.realtimeSinceStartup-generate_time_start;
		return 1;
	}
	/// <summary>
	/// Every terrain is checked before any object is created, so a failed check returns a message
	/// and builds nothing.
	/// </summary>
	public virtual string convert_terrains_to_mesh (){
		GameObject initMesh=null;
		List<vertex_class> vertex=new List<vertex_class>();
		int i2=0;
		List<Mesh> mesh=new List<Mesh>();
		int count_terrains=0;
		for(i2=0;i2<terrains.Count;i2++){
			if(terrains[i2].terrain==null){
				return "All terrains must be assigned";
			}	
			if(terrains[i2].terrain.terrainData==null){
				return "All terrainData's must be assigned";
			}	
			// A 129 grid gives 16641 vertices. The next size, 257, gives 66049, which is beyond
			// the 65535 that a 16-bit index buffer can address.
			if(terrains[i2].terrain.terrainData.heightmapResolution>129){
				return "Can only convert 33, 65 and 129 heightmap resolution at the moment";
			}	
			if(terrains[i2].active)count_terrains++;
		}

		if(count_terrains==0) {
			return "Please activate at least 1 terrain";
		}
		count_terrains=0;
		initMesh=new GameObject();
		initMesh.name="Terrains Mesh";
		for(i2=0;i2<terrains.Count;i2++){
			if(!terrains[i2].active) continue;
			// Records the list position in index, which the border-normal methods use to find this
			// terrain's vertices.
			terrains[i2].index=i2;
			mesh.Add(convert_terrain_to_mesh(terrains[i2],initMesh));
			vertex.Add(new vertex_class());
			vertex[count_terrains].vertices=mesh[count_terrains].vertices;
			count_terrains++;
		}
		return "Converting "+count_terrains+" terrains to meshes done";
	}
	/// <summary>
	/// Builds a resolution×resolution grid under a child object placed at the terrain position. It
	/// returns null when the terrain or its data is missing.
	/// </summary>
	public virtual Mesh convert_terrain_to_mesh (terrain_class preterrain1,GameObject parent){
		if(preterrain1.terrain){
			if(preterrain1.terrain.terrainData){
				var  resolution=preterrain1.terrain.terrainData.heightmapResolution;
				var space=resolution*resolution;
				Vector3[] displacedVertices=new Vector3[space];
				var nver=0;
				Vector2[] displacedUV=new Vector2[displacedVertices.Length];
				// Spacing between samples. For example, size 1000 with resolution 129 gives
				// 7.8125.
				var space_x=preterrain1.terrain.terrainData.size.x/(resolution-1);
				var space_z=preterrain1.terrain.terrainData.size.z/(resolution-1);
				int i, i2;
				for(i=0;i<resolution;i++){
					for(i2=0;i2<resolution;i2++){
						// Row i runs along z and column i2 along x. UVs span 0..1 across the grid.
						displacedVertices[nver]=new Vector3(i2*space_x,preterrain1.terrain.terrainData.GetHeight(i2,i),i*space_z);
						displacedUV[nver++]=new Vector2(i2*1f/(resolution-1),i*1f/(resolution-1));
					}
				}
				int[] displacedCombi=new int[displacedVertices.Length*6];
				int vertCount=0;
				int Cell=0;
				for(i=0;i<resolution-1;i++){
					for(i2=0;i2<resolution-1;i2++){
						// Each grid cell becomes two triangles. For example, with resolution 3,
						// cell 0 gives (1,0,3) and (1,3,4).
						Cell=i*resolution+i2;
						displacedCombi[vertCount++]=Cell+1;
						displacedCombi[vertCount++]=Cell;
						displacedCombi[vertCount++]=Cell+resolution;
						displacedCombi[vertCount++]=Cell+1;
						displacedCombi[vertCount++]=Cell+resolution;
						displacedCombi[vertCount++]=Cell+resolution+1;
					}

				}
				GameObject Surface=new GameObject();
				Surface.transform.position=preterrain1.terrain.transform.position;
				Surface.transform.parent=parent.transform;
				Surface.name=preterrain1.name;
				Mesh displacedMesh=new Mesh();
				var MF=Surface.AddComponent(typeof(MeshFilter)) as MeshFilter;
				var MR=Surface.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
				MR.material=settings.mesh_material;
				MF.mesh=displacedMesh;
				displacedMesh.vertices=displacedVertices;
				displacedMesh.triangles=displacedCombi;
				displacedMesh.uv=displacedUV;
				return (displacedMesh);
			}

		}
		return null;
	}
	/// <summary>
	/// Needs all eight neighbours at pos±1 and pos±resolution, so pos must not lie on the grid
	/// border.
	/// </summary>
	public virtual normal_class calc_normal (float space,vertex_class vertex,int pos,int resolution){
		normal_class normal=new normal_class();
		var v=Vector3.zero;
		Vector3 v3;
		Vector3 v4;
		Vector3 v5;
		Vector3 v6;
		Vector3 v7;
		Vector3 v8;
		Vector3 v9;
		Vector3 v10;
		var v1=Vector3.zero;
		Vector4 tangentNormal;
		float heightLeft;
		float heightRight;
		v=vertex.vertices[pos];
		v3=vertex.vertices[pos-resolution-1];
		v4=vertex.vertices[pos-resolution];
		v5=vertex.vertices[pos-resolution+1];
		v6=vertex.vertices[pos-1];
		v7=vertex.vertices[pos+1];
		v8=vertex.vertices[pos+resolution-1];
		v9=vertex.vertices[pos+resolution];
		v10=vertex.vertices[pos+resolution+1];
		// The cross products of adjacent neighbour pairs going round the vertex are summed and
		// averaged.
		v1=Vector3.Cross(v3-v, v4-v);
		v1+=Vector3.Cross(v4-v, v5-v);
		v1+=Vector3.Cross(v6-v, v3-v);
		v1+=Vector3.Cross(v5-v, v7-v);
		v1+=Vector3.Cross(v8-v, v6-v);
		v1+=Vector3.Cross(v7-v, v10-v);
		v1+=Vector3.Cross(v9-v, v8-v);
		v1+=Vector3.Cross(v10-v, v9-v);
		v1=(v1/8).normalized;
		// The average is negated, to match the winding order of the cross products above.
		v1=-v1;
		normal.normal=v1;
		heightLeft=v6.y;
		heightRight=v7.y;
		// The tangent follows x, sloped by the height difference between the left and right
		// neighbours. Normalizing it as a four-component vector includes w in the length.
		tangentNormal=new Vector4(-space, heightRight - heightLeft, 0, -space);
		normal.tangent=tangentNormal.normalized;
		return normal;
	}
	/// <summary>
	/// Normal for column 0 of row y. y must be 1..resolution-2 because rows y-1 and y+1 are read.
	/// </summary>
	public virtual normal_class calc_normal_border_left (terrain_class preterrain1,float space,List<vertex_class> vertex,int y,int resolution,Vector3 size){
		normal_class normal=new normal_class();
		var v=Vector3.zero;
		Vector3 v3=Vector3.zero;
		Vector3 v4;
		Vector3 v5;
		Vector3 v6=Vector3.zero;
		Vector3 v7;
		Vector3 v8=Vector3.zero;
		Vector3 v9;
		Vector3 v10;
		var vertexExists1=true;
		var vertexExists2=true;
		var vertexExists3=true;
		var vertexExists4=true;
		var vertexExists6=true;
		var vertexExists7=true;
		var vertexExists9=true;
		var v1=Vector3.zero;
		Vector4 tangentNormal;
		float heightLeft;
		float heightRight;
		float count=0;
		v=vertex[preterrain1.index].vertices[y*resolution];
		// The left neighbour's column resolution-2 is used because its last column lies on this
		// terrain's column 0. Shifting by -size.x brings it into local space.
		if(preterrain1.neighbor.left>-1) {
			v3=vertex[preterrain1.neighbor.left].vertices[(resolution-2)+((y-1)*resolution)]-new Vector3(size.x,0,0);
			v6=vertex[preterrain1.neighbor.left].vertices[(resolution-2)+((y)*resolution)]-new Vector3(size.x,0,0);
			v8=vertex[preterrain1.neighbor.left].vertices[(resolution-2)+((y+1)*resolution)]-new Vector3(size.x,0,0);
		}
		else {
			// With no left neighbour, the flags for v3, v6 and v8 are cleared. Only 4 of the 8
			// cross products are summed, so count is 4 instead of 8.
			vertexExists1=false;
			vertexExists4=false;
			vertexExists7=false;
		}
		v4=vertex[preterrain1.index].vertices[(y-1)*resolution];
		v5=vertex[preterrain1.index].vertices[1+((y-1)*resolution)];
		v9=vertex[preterrain1.index].vertices[(y+1)*resolution];
		v10=vertex[preterrain1.index].vertices[1+((y+1)*resolution)];
		v7=vertex[preterrain1.index].vertices[1+(y*resolution)];
		if(vertexExists1) {
			if(vertexExists2) {
				v1=Vector3.Cross(v3-v, v4-v);
				count+=1;
			}
		}

		if(vertexExists2) {
			if(vertexExists3) {
				v1+=Vector3.Cross(v4-v, v5-v);
				count+=1;
			}
		}

		if(vertexExists4) {
			if(vertexExists1) {
				v1+=Vector3.Cross(v6-v, v3-v);
				count+=1;
			}
		}

		if(vertexExists3) {
			v1+=Vector3.Cross(v5-v, v7-v);
			count+=1;
		}

		if(vertexExists7) {
			if(vertexExists4) {
				v1+=Vector3.Cross(v8-v, v6-v);
				count+=1;
			}
		}

		if(vertexExists9) {
			v1+=Vector3.Cross(v7-v, v10-v);
			count+=1;
		}

		if(vertexExists7) {
			if(vertexExists6) {
				v1+=Vector3.Cross(v9-v, v8-v);
				count+=1;
			}
		}

		if(vertexExists6) {
			if(vertexExists9) {
				v1+=Vector3.Cross(v10-v, v9-v);
				count+=1;
			}
		}

		v1=(v1/count).normalized;
		v1=-v1;
		normal.normal=v1;
		// With no left neighbour, the vertex's own height stands in for the left height.
		if(vertexExists4)heightLeft=v6.y;
		else heightLeft=v.y;
		heightRight=v7.y;
		tangentNormal=new Vector4(-space, heightRight - heightLeft, 0, -space);
		normal.tangent=tangentNormal.normalized;
		return normal;
	}
	/// <summary>
	/// Mirror of the left case for column resolution-1. It uses the right neighbour's column 1,
	/// shifted by +size.x.
	/// </summary>
	public virtual normal_class calc_normal_border_right (terrain_class preterrain1,float space,List<vertex_class> vertex,int y,int resolution,Vector3 size){
		normal_class normal=new normal_class();
		var v=Vector3.zero;
		Vector3 v3;
		Vector3 v4;
		Vector3 v5=Vector3.zero;
		Vector3 v6;
		Vector3 v7=Vector3.zero;
		Vector3 v8;
		Vector3 v9;
		Vector3 v10=Vector3.zero;
		var vertexExists1=true;
		var vertexExists2=true;
		var vertexExists3=true;
		var vertexExists4=true;
		var vertexExists6=true;
		var vertexExists7=true;
		var vertexExists9=true;
		var v1=Vector3.zero;
		Vector4 tangentNormal;
		float heightLeft;
		float heightRight;
		float count=0;
		if(preterrain1.neighbor.right>-1) {
			v5=vertex[preterrain1.neighbor.right].vertices[1+((y-1)*resolution)]+new Vector3(size.x,0,0);
			v7=vertex[preterrain1.neighbor.right].vertices[1+(y*resolution)]+new Vector3(size.x,0,0);
			v10=vertex[preterrain1.neighbor.right].vertices[1+((y+1)*resolution)]+new Vector3(size.x,0,0);
		}
		else {
			// Clearing the flags for v5, v7 and v10 leaves 4 cross products, so count is 4.
			vertexExists3=false;
			vertexExists4=false;
			vertexExists9=false;
		}
		v3=vertex[preterrain1.index].vertices[(resolution-2)+((y-1)*resolution)];
		v4=vertex[preterrain1.index].vertices[(resolution-1)+((y-1)*resolution)];
		v8=vertex[preterrain1.index].vertices[(resolution-2)+((y+1)*resolution)];
		v9=vertex[preterrain1.index].vertices[(resolution-1)+((y+1)*resolution)];
		v=vertex[preterrain1.index].vertices[(resolution-1)+(y*resolution)];
		v6=vertex[preterrain1.index].vertices[(resolution-2)+(y*resolution)];
		if(vertexExists1) {
			if(vertexExists2) {
				v1=Vector3.Cross(v3-v, v4-v);
				count+=1;
			}
		}

		if(vertexExists2) {
			if(vertexExists3) {
				v1+=Vector3.Cross(v4-v, v5-v);
				count+=1;
			}
		}

		if(vertexExists1) {
			v1+=Vector3.Cross(v6-v, v3-v);
			count+=1;
		}

		if(vertexExists3) {
			if(vertexExists4) {
				v1+=Vector3.Cross(v5-v, v7-v);
				count+=1;
			}
		}

		if(vertexExists7) {
			v1+=Vector3.Cross(v8-v, v6-v);
			count+=1;
		}

		if(vertexExists4) {
			if(vertexExists9) {
				v1+=Vector3.Cross(v7-v, v10-v);
				count+=1;
			}
		}

		if(vertexExists7) {
			if(vertexExists6) {
				v1+=Vector3.Cross(v9-v, v8-v);
				count+=1;
			}
		}

		if(vertexExists9) {
			if(vertexExists7) {
				v1+=Vector3.Cross(v10-v, v9-v);
				count+=1;
			}
		}

		v1=(v1/count).normalized;
		v1=-v1;
		normal.normal=v1;
		heightLeft=v6.y;
		// With no right neighbour, the vertex's own height stands in for the right height.
		if(vertexExists4)heightRight=v7.y;
		else heightRight=v.y;
		tangentNormal=new Vector4(-space, heightRight - heightLeft, 0, -space);
		normal.tangent=tangentNormal.normalized;
		return normal;
	}
}
