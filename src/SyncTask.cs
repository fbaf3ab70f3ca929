using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A queue of coroutines run one after another on a hidden object of its own. CancelJobs drops
/// the running one and every waiting one.
/// </summary>
public class SyncTask
{
	class TaskRunner : MonoBehaviour
	{
	}

	TaskRunner runner;
	Queue<IEnumerator> jobs = new Queue<IEnumerator>();
	IEnumerator current;
	// A run started before the last CancelJobs sees a newer number and stops.
	int runNo;

	public static SyncTask CreateNewHandeler()
	{
		SyncTask task = new SyncTask();
		task.runner = new GameObject("SyncTask").AddComponent<TaskRunner>();
		return task;
	}

	public void AddCoroutine(IEnumerator job)
	{
		jobs.Enqueue(job);
		if(current == null)
			runner.StartCoroutine(Run(++runNo));
	}

	IEnumerator Run(int no)
	{
		while(no == runNo && jobs.Count > 0)
		{
			IEnumerator job = current = jobs.Dequeue();
			while(no == runNo && job.MoveNext())
				yield return job.Current;
		}
		if(no == runNo)
			current = null;
	}

	public bool IsTaskRunning()
	{
		return current != null;
	}

	public void CancelJobs()
	{
		runNo++;
		jobs.Clear();
		current = null;
		runner.StopAllCoroutines();
	}
}
