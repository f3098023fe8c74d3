/*
 * RefreshContent builds the content areas in memory and replaces the whole collection with an
 * audio area of two items and a scraps area of twenty. The constructor calls it so that _areas is
 * set before ContentAreaNames, which returns the collection's code names, is read.
 */
namespace Elm.Content
{
	public class OnlineContentAssistant
	{
		ContentAreaCollection _areas;
		
		public OnlineContentAssistant()
		{
			RefreshContent();
		}
		public string[] ContentAreaNames
		{
			get
			{
				return _areas.CodeNames;
			}
		}
		public void RefreshContent()
		{
			ContentArea[] areas = new ContentArea[2];
			ContentItem[] audios = new ContentItem[2];
			audios[0] = new ContentItem();
			audios[1] = new ContentItem();
			audios[0].CodeName = "audio-nature-1";
			audios[0].DisplayName = "Sounds of Nature One";
			audios[1].CodeName = "audio-nature-2";
			audios[1].DisplayName = "Sounds of Nature Two";
			areas[0] = new ContentArea();
			areas[0].CodeName = "audio";
			areas[0].DisplayName = "Audio";
			areas[0].Content = new ContentItemCollection(audios);

			ContentItem[] scraps = new ContentItem[20];
			for (int i = 0; i < 20; i++ )
			{
				scraps[i] = new ContentItem();
				// i running from 0 to 19 gives "audio-nature-1" to "audio-nature-20", so the first
				// two code names equal those in the audio area.
				scraps[i].CodeName = "audio-nature-" + (i + 1);
				scraps[i].DisplayName = "Sounds of Nature " + (i + 1);
			}
			areas[1] = new ContentArea();
			areas[1].CodeName = "scraps";
			areas[1].DisplayName = "Scraps";
			areas[1].Content = new ContentItemCollection(scraps);

			_areas = new ContentAreaCollection(areas);
		}
	}
}
