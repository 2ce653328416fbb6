/*
 * Builds a line-of-sight graph between waypoints: on Start each waypoint linecasts to every other
 * one and keeps an edge, with its distance, to each one it can see. Each end holds its own edge
 * list; OnDestroy asks each neighbour to drop its edge back, and Update draws the edges as debug
 * lines.
 */
using System.Collections.Generic;
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    /// <summary>
    /// One outgoing link; dist is the straight-line distance set in Start.
    /// </summary>
    public class Edge
    {
        public Waypoint wp;
        public float dist;
    }

    public List<Edge> edges;

    public Waypoint[] GetNeighbours()
    {
        var rVal = new List<Waypoint>();
        foreach(var edge in edges)
        {
            rVal.Add(edge.wp);
        }
        return rVal.ToArray();
    }

    // Use this for initialization
    void Start ()
    {
        edges = new List<Edge>();
        // store all of the surrounding waypoints
        var wps = FindObjectsOfType<Waypoint>();

        foreach (var wp in wps)
        {
            //skip itself!
            if (wp == this)
                continue;

            // Layer mask 1 limits the cast to the Default layer.
            var hits = Physics2D.LinecastAll(transform.position, wp.transform.position, 1);

            var intersect = false;
            foreach (var hit in hits)
            {
                if (hit.collider == null)
                    continue;

                // Colliders of the two endpoint waypoints are ignored, so only other objects in
                // between block the edge.
                if (hit.collider == wp.GetComponent<Collider2D>())
                    continue;

                if (hit.collider == GetComponent<Collider2D>())
                    continue;

                intersect = true;
            }

            if (!intersect)
            {
                var edge = new Edge();
                edge.wp = wp;
                edge.dist = Vector2.Distance(wp.transform.position, transform.position);
                edges.Add(edge);
            }
        }
    }

    void RemoveWaypoint(Waypoint wp)
    {
        // remove any edges 
        foreach(var edge in edges)
        {
            // we don't want to keep the old edge
            if(edge.wp == wp)
            {
                // Returning right after Remove avoids changing the list mid-iteration, which would
                // throw; only the first matching edge goes.
                edges.Remove(edge);

                return;
            }
        }
    }

    void OnDestroy()
    {
        // tell all our edges we are destroyed
        foreach (var edge in edges)
        {
            edge.wp.RemoveWaypoint(this);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
	    foreach(var edge in edges)
        {
            Debug.DrawLine(transform.position, edge.wp.transform.position);
        }
    }
}
