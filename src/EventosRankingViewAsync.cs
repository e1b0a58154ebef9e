/*
 * Rebuilds the ranking page from the server's reply: old rows are destroyed, one BoxEventRank per
 * entry is made under content, and then the page label, the player's own line and the paging
 * buttons are updated.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

// The ranking reply of evento.php (acc=rank): {"pos":my position,"score":my score,"rank":[{"pos","na","lev","score"}...]}.
public partial class EventosRankingView
{
	public virtual void fillAsyncData(object data, object success)
	{
		// A failed request leaves the rows already shown.
		if (!(bool)success) return;
		JObject r = JObject.Parse((string)data);
		JArray filas = (JArray)r["rank"];
		foreach (BoxEventRank b in boxes) Destroy(b.gameObject);
		boxes = new BoxEventRank[filas.Count];
		for (int i = 0; i < filas.Count; i++)
		{
			GameObject go = (GameObject)Instantiate(boxPrefab);
			go.transform.parent = content.transform;
			go.SetActive(true);
			boxes[i] = go.GetComponent<BoxEventRank>();
			boxes[i].setData((int)filas[i]["pos"], (string)filas[i]["na"], (int)filas[i]["lev"], (int)filas[i]["score"]);
		}
		rankPage.text = (page + 1).ToString();
		if ((int)r["pos"] > 0)
		{
			myPosition.text = Utils.formatNumber((int)r["pos"]);
			myScore.text = Utils.formatNumber((int)r["score"]);
		}
		prevButton.interactable = page > 0;
		// Next is offered only after a full page; a shorter page is taken as the last one.
		nextButton.interactable = filas.Count >= numResults;
	}
}
