/*
 * Tests terraincomposer_save's object generation, terrain-to-mesh conversion and normal
 * calculation on small terrains built in code. Land makes a heightmap that rises along x. Setup
 * wires a one-terrain composer with a root prelayer and starts generation. The tests then call
 * generate_object one step at a time and check its return code, counters and position after each
 * call. The tests expect 3 when a call opens a child area and 2 when an area or the whole run
 * finishes.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TerrainTests : World
{
	// 32x32x10, height 0.25 + x/64 at sample x.
	static Terrain Land(string name, int res = 33)
	{
		var t = new GameObject(name).AddComponent<Terrain>();
		t.terrainData = new TerrainData { heightmapResolution = res, size = new Vector3(32, 10, 32) };
		var h = new float[res, res];
		// Element i fills row i / res and column i % res, so height depends only on the column;
		// for example, column 2 gets 0.25 + 2/64 = 0.28125.
		for (int i = 0; i < res * res; i++) h[i / res, i % res] = 0.25f + i % res / 64f;
		t.terrainData.SetHeights(0, 0, h);
		return t;
	}

	/// <summary>
	/// Objects snap to terrain height, and their scale range runs from one to two.
	/// </summary>
	static object_class Obj() => new object_class { terrain_height = true, scale_start = Vector3.one, scale_end = 2 * Vector3.one };

	static layer_class Layer(object_class o)
	{
		var l = new layer_class();
		l.prefilter.filter_index.Add(0);
		l.object_output.@object.Add(o);
		return l;
	}

	// Rows 8 apart (32, 24, ..., 0), five points a row, a filter that always passes.
	static terraincomposer_save Setup(object_class obj)
	{
		var tc = new GameObject("tc").AddComponent<terraincomposer_save>();
		tc.terrains.Add(new terrain_class { terrain = Land("land") });
		tc.filter.Add(new filter_class { value = 0.5f });
		var root = new prelayer_class();
		root.prearea.step = new Vector2(8, 8);
		root.layer.Add(Layer(obj));
		tc.prelayers.Add(tc.prelayer = root);
		tc.prelayer_stack.Add(0);
		tc.generate = true;
		tc.generate_speed = 1;
		// Setup asserts that find_terrain succeeds and assigns preterrain before
		// generate_terrain_start is called.
		Assert.True(tc.find_terrain(true));
		tc.preterrain = tc.terrains[0];
		tc.generate_terrain_start();
		return tc;
	}

	[Fact]
	public void GenerateObject()
	{
		// A second layer places its own objects; one of fixed size keeps that size.
		var obj = Obj();
		var fixedSize = new object_class { terrain_height = true };
		var tc = Setup(obj);
		tc.prelayer.layer.Add(Layer(fixedSize));
		Assert.Equal(1, tc.generate_object(tc.prelayer));
		// Each layer has placed two rows of five by now.
		Assert.Equal((10, 10), (obj.placed, fixedSize.placed));
		Assert.Equal(Vector3.one, tc.scale);
		// Rows 32 and 24 are done, so the next row is at 16.
		Assert.Equal(16, tc.prelayer.y);
		// The last point of the row at z = 24 is at x = 32, whose height is 10 * (0.25 + 32/64) =
		// 7.5.
		Assert.Equal(new Vector3(32, 7.5f, 24), tc.position);
		Assert.Equal(1, tc.generate_object(tc.prelayer));
		// Five rows of five give 25 objects, and the final call returns 2.
		Assert.Equal(2, tc.generate_object(tc.prelayer));
		Assert.Equal(25, obj.placed);
		Assert.True(tc.generateDone);

		var opener = Obj();
		opener.prelayer_created = true;
		opener.prelayer_index = 1;
		tc = Setup(opener);
		// Only column 0 is low enough to pass: there, on each row, an object opens its child area.
		tc.filter[0] = new filter_class { type = filter_type_enum.height, range_end = 0.3f };
		var root = tc.prelayer;
		var child = new prelayer_class { index = 1 };
		child.prearea.active = true;
		child.prearea.area_old = new Rect(-1, -1, 2, 2);
		child.prearea.step_old = new Vector2(2, 0);
		child.layer.Add(Layer(Obj()));
		tc.prelayers.Add(child);
		Assert.Equal(3, tc.generate_object(root));
		Assert.Same(child, tc.prelayer);
		Assert.Equal(8, root.break_x_value);
		Assert.Equal(1, child.prearea.step.x);
		// The child area's width equals its old width of 2 scaled by the object's x scale.
		Assert.Equal(2 * tc.scale.x, child.prearea.area.width, 4);
		Assert.Equal(child.prearea.area.yMax, child.y);
		int r;
		while ((r = tc.generate_object(tc.prelayer)) == 1) { }
		Assert.Equal(2, r);
		Assert.Same(root, tc.prelayer);
		Assert.True(child.layer[0].object_output.placed > 0);
		int opened = 1;
		while (!tc.generateDone) if (tc.generate_object(tc.prelayer) == 3) opened++;
		// Each of the five rows opens one child area.
		Assert.Equal(5, opened);
	}

	[Fact]
	public void ConvertTerrainsToMesh()
	{
		var tc = new GameObject("tc").AddComponent<terraincomposer_save>();
		tc.terrains.Add(new terrain_class());
		// The checks run in this order: an unassigned terrain, then an unsupported resolution,
		// then no active terrain.
		Assert.Equal("All terrains must be assigned", tc.convert_terrains_to_mesh());
		tc.terrains[0].terrain = Land("big", 257);
		Assert.StartsWith("Can only convert", tc.convert_terrains_to_mesh());
		tc.terrains[0] = new terrain_class { terrain = Land("off"), active = false };
		Assert.Equal("Please activate at least 1 terrain", tc.convert_terrains_to_mesh());
		// None of the failed calls created the parent object.
		Assert.Null(GameObject.Find("Terrains Mesh"));

		tc.terrains.Add(new terrain_class { terrain = Land("on"), name = "A" });
		Assert.Equal("Converting 1 terrains to meshes done", tc.convert_terrains_to_mesh());
		var a = GameObject.Find("A");
		Assert.Equal("Terrains Mesh", a.transform.parent.gameObject.name);
		var mesh = a.GetComponent<MeshFilter>().mesh;
		Assert.Equal(33 * 33, mesh.vertices.Length);
		// Vertex 35 is at row 1, column 2 of the 33-wide grid, so its x comes from the column and
		// its z from the row, one unit per sample.
		Assert.Equal(new Vector3(2, 10 * (0.25f + 2 / 64f), 1), mesh.vertices[35]);
	}

	[Fact]
	public void CalcNormals()
	{
		foreach (var k in new[] { 0f, 0.5f })
		{
			// Two 5x5 grids side by side on the plane y = k*x.
			var v = new List<vertex_class>();
			for (int t = 0; t < 2; t++)
			{
				v.Add(new vertex_class { vertices = new Vector3[25] });
				// Grid t is offset by 4t along the slope, so the two grids continue the same plane
				// across their shared edge.
				for (int i = 0; i < 25; i++) v[t].vertices[i] = new Vector3(i % 5, k * (4 * t + i % 5), i / 5);
			}
			var a = new terrain_class();
			var b = new terrain_class { index = 1 };
			a.neighbor.right = 1;
			b.neighbor.left = 0;
			var tc = new GameObject("tc").AddComponent<terraincomposer_save>();
			var size = new Vector3(4, 1, 4);
			// Vertex 12 is the centre of the grid, and the normal of the plane y = kx is (-k, 1,
			// 0) normalised.
			var inner = tc.calc_normal(1, v[0], 12, 5);
			Assert.Equal(new Vector3(-k, 1, 0).normalized, inner.normal);
			Assert.Equal(new Vector4(-1, 2 * k, 0, -1).normalized, inner.tangent);
			// Because the plane is continuous across the seam, every border calculation must match
			// the interior normal.
			foreach (var n in new[] {
				tc.calc_normal_border_left(b, 1, v, 2, 5, size), tc.calc_normal_border_left(a, 1, v, 2, 5, size),
				tc.calc_normal_border_right(a, 1, v, 2, 5, size), tc.calc_normal_border_right(b, 1, v, 2, 5, size) })
				Assert.Equal(inner.normal, n.normal);
		}
	}
}
